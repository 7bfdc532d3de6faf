/*
 * Holds lists, editable in the Inspector, that pair health bar sprites with a Theme and font files
 * with FontNames. It requires a Healthbar component on the same object.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(Healthbar))]
public class SpriteDatabase : MonoBehaviour
{
public List<Sprites> sprites = new List<Sprites>();
public List<Fonts> fonts = new List<Fonts>();
}	
	
	
/// <summary>
/// Serializable, so Unity can show each entry inside the lists.
/// </summary>
[System.Serializable]  
public class Sprites{
	public Sprite HealthBar_Frame;
	public Sprite GreenBar;
	public Sprite RedBar;
	public Sprite YellowBar;
	public Theme theme;
}

[System.Serializable]  
public class Fonts{
public Font fontFile;
public FontNames fontNames;
}
