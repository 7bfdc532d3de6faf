using UnityEngine;

/// <summary>
/// A HUD bar; Value is how full it is, from 0 to 1.
/// </summary>
public class GuiProgressBarUI : MonoBehaviour {

    public float Value;
}
