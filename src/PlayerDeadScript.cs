using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class PlayerDeadScript : MonoBehaviour {
	public GameObject deadText;  // The text that says how dead are you
	[HideInInspector] public Vector3 textPosition;  // Text position
	[HideInInspector] public float counter;  // Timer
	
	// Use for initialization
	public virtual void Start () {
		textPosition.x=0.5f;
		textPosition.y=0.5f;
		textPosition.z=0;
		Instantiate(deadText, textPosition, transform.rotation);
        counter = 10;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Set all the game variables to default and load lvl1 when the player press R to reload
		if (Input.GetKey("r")){
			GlobalVars.score = 0;
			GlobalVars.playerHealth = 100;
			GlobalVars.playerDetected = false;
			GlobalVars.enemiesCreated = 0;
			GlobalVars.paneteDead = false;
		    Application.LoadLevel("lvl1");
		}
		// Load the menu when the player press ESC
		else if (Input.GetKey(KeyCode.Escape)) {
			Application.LoadLevel("menu");
		}
		
		// When the counter stops, reload
		counter -= Time.deltaTime;
		if (counter<=0) {
			GlobalVars.score = 0;
			GlobalVars.playerHealth = 100;
			GlobalVars.playerDetected = false;
			GlobalVars.enemiesCreated = 0;
			GlobalVars.paneteDead = false;
		    Application.LoadLevel("lvl1");
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
