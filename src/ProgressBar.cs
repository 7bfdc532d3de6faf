/*
 * Copies the DPLoadScreen progress value into the attached slider every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ProgressBar : MonoBehaviour {

    private Slider slider;

    private void Start() {
        slider = GetComponent<Slider>();
    }

    private void Update() {
        slider.value = DPLoadScreen.Instance.Progress;
    }
}
