// Stand-in for the helicopter kit: flies from the joystick axes while its controls are on; the camera follows.
using CnControls;
using UnityEngine;

public class HeliController : MonoBehaviour
{
    public bool EnableControls;
    public Transform camTarget;
    public float speed = 20f, turnSpeed = 60f;

    void Update()
    {
        if (!EnableControls) return;
        transform.Rotate(0, CnInputManager.GetAxis("Horizontal") * turnSpeed * Time.deltaTime, 0);
        transform.position += transform.forward * CnInputManager.GetAxis("Vertical") * speed * Time.deltaTime;
    }
}

public class CameraSmoothFollow : MonoBehaviour
{
    public Transform target;
    public float smooth = 5f;

    void LateUpdate()
    {
        if (target == null) return;
        transform.position = Vector3.Lerp(transform.position, target.position, Time.deltaTime * smooth);
        transform.rotation = Quaternion.Lerp(transform.rotation, target.rotation, Time.deltaTime * smooth);
    }
}
