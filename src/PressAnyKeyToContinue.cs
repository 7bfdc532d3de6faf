/*
 * Keeps the text hidden until DPLoadScreen starts waiting to activate the scene, then shows it and
 * activates the scene on the next key press.
 */
using UnityEngine;
using UnityEngine.UI;

public class PressAnyKeyToContinue : MonoBehaviour {

	private Text text;
	private bool sceneIsReady;

	private void Start() {

		text = GetComponent<Text>();
		text.enabled = false;

        DPLoadScreen.Instance.OnStartWaitingEventToActivateScene += delegate {
            text.enabled = true;
			sceneIsReady = true;
		};

	}

    private void Update() {

		if (sceneIsReady && Input.anyKeyDown) {
			DPLoadScreen.Instance.ActivateScene();
		}
	}
}
