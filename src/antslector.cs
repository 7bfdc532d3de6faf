/*
 * Switches the species picker between two ants by showing one model, its button and label, and
 * hiding the other. The start buttons store the choice in PlayerPrefs and ask the Colony to
 * generate ants.
 */
using UnityEngine;
using UnityEngine.UI;

public class antslector : MonoBehaviour {
	
	GameObject fireant;
	GameObject camponotus;
	GameObject btncam;
	GameObject btnfire;
	bool firea;
	bool camponotsan;
	
		// Use this for initialization
		void Start () 
		{
		
		// All lookups run before any SetActive(false), because GameObject.Find only returns active
		// objects.
		fireant=GameObject.Find("fireant");
		camponotus=GameObject.Find("camponotus");
		btncam=GameObject.Find("ant_c_cam");
		btnfire=GameObject.Find("ant_f_f");
		btnfire.SetActive(false);
		fireant.SetActive(false);
		firea=false;
		camponotsan=true;
		camponotus.SetActive(true);
		btncam.SetActive(true);
		GameObject.Find("ant_kind").GetComponent<Text>().text="Carpenter Ant (Camponotus spec.)";
		
		
		}
	
		// Update is called once per frame
		void Update () 
		{
		// The object named Canvas is hidden again every frame.
		GameObject.Find("Canvas").GetComponent<Canvas>().enabled=false;
		
		
		}
	
	
	public void select()
	{
	
		
	
	// firea and camponotsan always hold opposite values, and each call flips the visible species.
	if(!firea)
	{
		
		firea=true;
		btnfire.SetActive(true);
		fireant.SetActive(true);
		GameObject.Find("ant_kind").GetComponent<Text>().text="Bulldog ant (Myrmecia spec.)";
		camponotus.SetActive(false);
		btncam.SetActive(false);
		camponotsan=false;
	
	}else
	{
		firea=false;
		btnfire.SetActive(false);
		fireant.SetActive(false);
		GameObject.Find("ant_kind").GetComponent<Text>().text="Carpenter Ant (Camponotus spec.)";
		camponotus.SetActive(true);
		btncam.SetActive(true);
		camponotsan=true;
	}
	
	}
	
	public void setfireant()
	{
	// ant_kind is 1 for this choice and 2 for camponotus, and it is saved before the Colony
	// starts.
	PlayerPrefs.SetInt("ant_kind",1);
	PlayerPrefs.Save();
	startColony();
	}
	
	public void setcamponotusant()
	{
	
	PlayerPrefs.SetInt("ant_kind",2);
	PlayerPrefs.Save();
	startColony();
	
	}
	
	void startColony()
	{
	GameObject.Find("Colony").GetComponent<Colony>().genertateAnt();
	}
	
}
