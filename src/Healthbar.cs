using UnityEngine;

/// <summary>
/// Required beside SpriteDatabase.
/// </summary>
public class Healthbar : MonoBehaviour {
}
