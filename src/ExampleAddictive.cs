/*
 * Shows the slider only while an additive load started by LoadAsync is running, and copies
 * DPLoadScreen progress into the slider every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ExampleAddictive : MonoBehaviour {

    private Slider slider;

    private void Start() {

        slider = GetComponent<Slider>();
        slider.gameObject.SetActive(false);

    }

    public void LoadAsync(){

        // Each call adds new handlers, so calling LoadAsync twice registers each pair twice.
        DPLoadScreen.Instance.OnStartLoadEventAddictive += delegate{
            slider.gameObject.SetActive(true);
        };

        DPLoadScreen.Instance.OnEndLoadEventAddictive += delegate {
            slider.gameObject.SetActive(false);
        };

        DPLoadScreen.Instance.LoadLevelAddictive("AddictiveScene");

    }

    private void Update() {

        // Progress from the load screen drives the slider.
        slider.value = DPLoadScreen.Instance.Progress;

    }
}
