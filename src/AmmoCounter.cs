/*
 * Shows the shared ammo count as text each frame and removes itself once player health is exactly
 * zero.
 */
using UnityEngine;

public class AmmoCounter : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		guiText.text = "Cargador: " + GlobalVars.currentAmmo;
		
		if(GlobalVars.playerHealth == 0)
			Destroy(gameObject);
	}
}
