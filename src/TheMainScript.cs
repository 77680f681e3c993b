/*
 * NavigateScene starts a coroutine that loads one of three scenes, chosen by exact menu title, and
 * polls that load once per frame until it is done.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TheMainScript : MonoBehaviour
{
    public GameObject rotatingCube;
    private string sceneName = string.Empty;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void NavigateScene(string scenName)
    {
        StartCoroutine(LoadMyScenes(scenName));
    }

    /// <summary>
    /// Titles not listed end the coroutine without loading. Each listed title maps to a scene that
    /// must be in the build settings.
    /// </summary>
    private System.Collections.IEnumerator LoadMyScenes(string thescenename)
    {
        AsyncOperation asyncOperation = null;
        switch (thescenename)
        {
            case "LEARN ALPHABETS":
                asyncOperation = SceneManager.LoadSceneAsync("AlphapetScene");
                break;
            case "KNOW ABOUT FRUITS & VEGETABLES":
                asyncOperation = SceneManager.LoadSceneAsync("FruitScene");
                break;
            case "KNOW ABOUT ANIMALS":
                asyncOperation = SceneManager.LoadSceneAsync("AnimalScene");
                break;
            default:
                yield break;
        }
        while (!asyncOperation.isDone)
        {
            yield return null;
        }
    }
}
