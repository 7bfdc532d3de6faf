/*
 * Wraps Unity Ads calls for UI buttons, and each one shows an ad only when one is ready. The
 * reward variants also add an ant or soldier ants to the Colony, then hide the dialog canvas.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class admanagerscript : MonoBehaviour {
	
	bool ads=true;
	bool android=true;
	
	
	void Start () 
	{
		
		Advertisement.Initialize ("UNITY_ADS_GAME_ID");
		
		
		
	}
	
	public void buyApp()
	{
	
	Application.OpenURL("https://play.google.com/store/apps/details?id=com.calneria.antsimulationpro");
	
	}
	
	
	public void loadAdbuddiz()
	{
	
		loadAd();
	
	}
	
	
	public void loadAddforaNewAnt()
	{
		
		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		
			GameObject.Find("Colony").GetComponent<Colony>().loadAnt();
		}
		
		
		
		// The dialog closes whether or not an ad played, so with no ad ready no ant is added.
		GameObject.Find("Canvas_Dialog").GetComponent<Canvas>().enabled=false;
	
	}
	
	
	public void loadAddforaNewSoldierAnts()
	{
		
		if(Advertisement.IsReady())
		{
			Advertisement.Show();

			GameObject.Find("Colony").GetComponent<Colony>().loadAntSoldier();
		}
		
		
		GameObject.Find("Canvas_Dialog").GetComponent<Canvas>().enabled=false;
	
	}
	
	
	public void loadAd()
	{
		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		}
	}
	
	
	public void delaAd()
	{
		
		// Runs loadAd after ten seconds, with the same readiness check.
		Invoke("loadAd",10);
	
	}
	
	
	public void close()
	{
		
		if(Advertisement.IsReady())
		{
			Advertisement.Show();
		}
		Application.LoadLevel("uiscene");
	}
	
	
	public void loadspecial()
	{
		
		if( Advertisement.IsReady() )
		{
	   		Advertisement.Show ();
		}
		   
	
	}
	

 
 
	void Update () {
	
	
	}
	
}
