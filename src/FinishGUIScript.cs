/*
 * Shows the remaining seconds rounded to the nearest whole number; loads the menu at zero or on
 * Escape, and on R resets shared state and reloads lvl1.
 */
using UnityEngine;

public class FinishGUIScript : MonoBehaviour {
	[HideInInspector]
	public float counter;
	
	// Use this for initialization
	void Start () {
		counter = 10;
	}
	
	// Update is called once per frame
	void Update () {
		guiText.text = "REINICIO EN " + Mathf.RoundToInt(counter);
		counter -= Time.deltaTime;
		
		if(Input.GetKey("r"))
		{
			// Static values outlive level loads, so they are reset before reloading.
			GlobalVars.score = 0;
			GlobalVars.playerHealth = 100;
			GlobalVars.playerDetected = false;
			GlobalVars.enemiesCreated = 0;
			GlobalVars.paneteDead = false;
			Application.LoadLevel("lvl1");
		}else if(Input.GetKey(KeyCode.Escape))
		{
			Application.LoadLevel("menu");
		}
		
		if(counter <= 0)
			Application.LoadLevel("menu");
	}
}
