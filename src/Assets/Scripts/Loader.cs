using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Loader : MonoBehaviour
{
    public static Loader Instance;

    public bool IsLoading;

    void Awake()
    {
        Instance = this;
    }

    public void StartLoading(int scene, float delay)
    {
        IsLoading = true;
        StartCoroutine(LoadAfter(scene, delay));
    }

    IEnumerator LoadAfter(int scene, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadScene(scene);
    }
}
