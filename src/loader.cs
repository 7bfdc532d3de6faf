/*
 * Start-menu handlers: the size buttons save 6, 40, 100 or 200 as colonysize, and every load path
 * loads antterrain one second later.
 */
using UnityEngine;
using UnityEngine.UI;

public class loader : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	public void checkPAth()
	{
		// Shows the loading canvas and hides the size picker before the delayed load.
		GameObject.Find("CanvasLoad").GetComponent<Canvas>().enabled=true;
		GameObject.Find("CanvasSize").GetComponent<Canvas>().enabled=false;
		load();
	}
	
	public void colonylarge()
	{
		
		PlayerPrefs.SetInt("colonysize",200);
		PlayerPrefs.Save();
		load();
		
	}
	public void colonymedium()
	{
		
		PlayerPrefs.SetInt("colonysize",40);
		PlayerPrefs.Save();
		load();
	}
	public void colonysmall()
	{
		
		PlayerPrefs.SetInt("colonysize",6);
		PlayerPrefs.Save();
		load();
	}
	public void colonyextralarge()
	{
		
		PlayerPrefs.SetInt("colonysize",100);
		PlayerPrefs.Save();
		load();
	}

	public void load()
	{
		Invoke("loadl",1);

	}

	void loadl()
	{
	

		Application.LoadLevel("antterrain");


	}
		
	public void loadwithsetting()
	{
		// The cast truncates toward zero, so 2.7 stores 2 as grafik.
		int value=(int)GameObject.Find("Slider").GetComponent<Slider>().value;
		PlayerPrefs.SetInt("grafik",value);
		PlayerPrefs.Save();
	
	}

	public void Close()
	{
		
		Application.Quit();
		
	}

}
