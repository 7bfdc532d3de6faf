/*
 * Store buttons that open app listing pages through Application.OpenURL. downloadspidersim and
 * downloadmantissim open the same listing, and downloadantsim opens a different one.
 */
using UnityEngine;

public class otheraps : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void downloadantsim()
	{
	
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.calneria.antsimulation");
	
	}
	
	public void downloadspidersim()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.calneria.antsimulationpro");
		
		
	}
	
	public void downloadmantissim()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.calneria.antsimulationpro");
		
		
	}
}
