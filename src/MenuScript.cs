using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class MenuScript : MonoBehaviour {

	// Use for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Check if the user press space to continue
		if (Input.GetKey (KeyCode.Space) ) {
			// Set the global variables to 0 and continue to the game
			GlobalVars.playerDetected = false;
			GlobalVars.score = 0;
			GlobalVars.playerHealth = 100;
			GlobalVars.enemiesCreated = 0;
			GlobalVars.paneteDead = false;
			Application.LoadLevel("lvl1");
		}
		// Check if the user press ESC to close
		else if (Input.GetKey (KeyCode.Escape) ) {
			// Close 
			Application.Quit();
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
