using System.IO;
using UnityEngine;

public class ShareImage : MonoBehaviour
{
    public string fileName = "Selfie.png";

    public string lastCapture;

    public void CaptureScreenShot()
    {
        lastCapture = Path.Combine(Application.persistentDataPath, fileName);
        ScreenCapture.CaptureScreenshot(lastCapture);
    }

    public void ShareScreenShot()
    {
        if (lastCapture != null)
            Debug.Log("Share " + lastCapture);
    }
}
