using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class scene2 : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadLevel());//starting scene-loading async
    }

    // Update is called once per frame
    void Update()
    {
    }
    IEnumerator LoadLevel()
    {
        // Waits three seconds, then loads the scene named by the LevelName preference.
        yield return new WaitForSeconds(3);
        SceneManager.LoadSceneAsync(PlayerPrefs.GetString("LevelName"));
    }
}
