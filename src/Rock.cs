using UnityEngine;

/// <summary>
/// A rock in the nest: its size shrinks by 10 each time it is dug ("Take the dirt out N/100").
/// </summary>
public class Rock : MonoBehaviour {

	public int size = 100;
}
