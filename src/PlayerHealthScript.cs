using UnityEngine;
using System.Collections;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class PlayerHealthScript : MonoBehaviour {
	// Handle all the player's health
	[HideInInspector] public bool inmuneTime;
	public GameObject deathCamera;
	[HideInInspector] public int bloodCreated = 5;
	[HideInInspector] public float bloodCounter = 3;
	public GameObject bloodScreen;
	[HideInInspector] public Vector3 textPosition;
	[HideInInspector] public Vector3 statsPosition;
	[HideInInspector] public PaneteGearScript panete;
	[HideInInspector] public bool hit; // It is here beacuse the laser script needs access, so I just leave it here
	
	// Pause
	public GameObject pauseGUI;
	public Quaternion pauseRotation;
	
	// Stats
	public GameObject statScreen;
	
	// Use for initialization
	public virtual void Start () {
		// Set the text position to respawn edit GUI every time
		textPosition.x= 0.5f;
		textPosition.y= 0.5f;
		textPosition.z = 0;
		
		// Set pauseRotation
		pauseRotation.x = 0;
		pauseRotation.y = 0;
		pauseRotation.z = 0;
		pauseRotation.w = 0;
		
		// Set stats text
		statsPosition.x=0.05f;
		statsPosition.y=0.2f;
		statsPosition.z=0;
		Instantiate(statScreen, statsPosition, transform.rotation);
		
		// Disable cursor
		Screen.showCursor = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Check
		CheckPlayersHealth();
		CheckPlayerHit();
		
		// Set player detected when the score hits 5
		if (GlobalVars.score == 5) {
			GlobalVars.playerDetected = true;
		}
		
		// Pause the game when the player press ESC, but not once the panete is dead (ESC goes to the menu then)
		if (Input.GetKeyDown(KeyCode.Escape) && !GlobalVars.isPaused && !GlobalVars.paneteDead) {
			Time.timeScale = 0;
			GlobalVars.isPaused = true;
			Instantiate(pauseGUI, textPosition, pauseRotation);
		}
		
	}
	
	public virtual IEnumerator  SetInmuneTime() {
		// Set inmuneTime

		if (inmuneTime) {
            yield return new WaitForSeconds(3);
			inmuneTime = false;
		}
	
    }
	
	// Check if the player lives
	public virtual void CheckPlayersHealth() {
		if (GlobalVars.playerHealth <= 0) {
			// Show the camera death
			GlobalVars.playerHealth = 0;
			if (GlobalVars.score > GlobalVars.highScore) {
				GlobalVars.highScore = GlobalVars.score;
			}
			Instantiate(deathCamera, transform.position, transform.rotation);
			Object.Destroy(gameObject);
		}
	}
	
	// Check when the player was hit
	public virtual void CheckPlayerHit() {
		// Display blood screen
		if (bloodCreated < 15 && hit) {
			Instantiate(bloodScreen, textPosition, transform.rotation);
			bloodCounter = 4;
			bloodCreated++;
			hit = false; // Always set false
		}
		// Then count until the blood screen delete itself
		bloodCounter -= Time.deltaTime;
		if (bloodCounter <=0) {
			bloodCreated = 0;
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
