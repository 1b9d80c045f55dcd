/*
 * Shows the shared player health as text every frame.
 */
using UnityEngine;

public class HealthCounter : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		guiText.text = "Vida: " + GlobalVars.playerHealth;
	}
}
