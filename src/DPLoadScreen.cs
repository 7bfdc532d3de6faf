using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The loading screen: shows a load-screen scene while the next scene loads in the background,
/// and reports the progress. It is created on first use and kept across scenes.
/// </summary>
public class DPLoadScreen : MonoBehaviour {

    private static DPLoadScreen instance;
    private AsyncOperation operation;

    public float Progress;

    public event System.Action OnStartWaitingEventToActivateScene;
    public event System.Action OnStartLoadEventAddictive;
    public event System.Action OnEndLoadEventAddictive;

    public static DPLoadScreen Instance {
        get {
            if (instance == null) {
                GameObject go = new GameObject("DPLoadScreen");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DPLoadScreen>();
            }
            return instance;
        }
    }

    /// <summary>
    /// Shows loadScreen, loads scene behind it and opens it when loaded, or, with waitForInput,
    /// raises OnStartWaitingEventToActivateScene and waits for ActivateScene.
    /// </summary>
    public void LoadLevel(string scene, bool waitForInput, string loadScreen) {
        Progress = 0;
        SceneManager.LoadScene(loadScreen);
        StartCoroutine(Load(scene, waitForInput));
    }

    private IEnumerator Load(string scene, bool waitForInput) {
        // The load-screen scene replaces the current one at the end of this frame.
        yield return null;
        operation = SceneManager.LoadSceneAsync(scene);
        operation.allowSceneActivation = false;
        while (operation.progress < 0.9f) {
            Progress = operation.progress;
            yield return null;
        }
        Progress = 1;
        if (waitForInput) {
            if (OnStartWaitingEventToActivateScene != null) OnStartWaitingEventToActivateScene();
        } else {
            ActivateScene();
        }
    }

    public void ActivateScene() {
        if (operation != null) operation.allowSceneActivation = true;
    }

    /// <summary>Loads scene beside the current one.</summary>
    public void LoadLevelAddictive(string scene) {
        StartCoroutine(LoadAddictive(scene));
    }

    private IEnumerator LoadAddictive(string scene) {
        Progress = 0;
        if (OnStartLoadEventAddictive != null) OnStartLoadEventAddictive();
        AsyncOperation additive = SceneManager.LoadSceneAsync(scene, LoadSceneMode.Additive);
        while (!additive.isDone) {
            Progress = additive.progress;
            yield return null;
        }
        Progress = 1;
        if (OnEndLoadEventAddictive != null) OnEndLoadEventAddictive();
    }
}
