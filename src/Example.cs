/*
 * Button handlers that ask the DPLoadScreen instance to load BigScene through one of two
 * load-screen scenes.
 */
using UnityEngine;

public class Example : MonoBehaviour {

    public void Loadlevel()
    {
		DPLoadScreen.Instance.LoadLevel("BigScene",false,"LoadScreen");
	}

    public void Loadlevel2() {
        DPLoadScreen.Instance.LoadLevel("BigScene", true, "LoadScreenPressToContinue");
    }
}
