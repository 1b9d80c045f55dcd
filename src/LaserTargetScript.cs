using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class LaserTargetScript : MonoBehaviour {
	public float laserDamage = 3;  // Damage of the laser when hits the player 
	[HideInInspector] public GameObject playerObject;  // Player
	[HideInInspector] public PaneteGearScript panete;  // Panete
	public GameObject impactSound;  // Impact sound prehab
	public float timer;  // Damage ratio to the player
	public bool touchingLaser;  // Bool that controls if touching laser
	public GameObject particleLaser;  // Particle laser prehab
	[HideInInspector] public GameObject holdParticleLaser;  // Holder to the particle laser
	
	// Use for initialization
	public virtual void Start () {
		touchingLaser = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {

		// Get the player
		playerObject = GameObject.FindWithTag("Player");
		
		// Get panete from the scene
		panete = (PaneteGearScript) GameObject.Find("panetegear(Clone)").GetComponent(typeof(PaneteGearScript));
		
		// If laser is on
		if (panete.laserShooted) {
			// Make the target look at the player
			transform.LookAt(playerObject.transform);
			// And goes straight to the player
			transform.position = transform.position + (transform.forward * 6.4f * Time.deltaTime);
			// Create the particle laser si it doesnt exist
			if (!holdParticleLaser) {
				holdParticleLaser = (GameObject)Instantiate(particleLaser, transform.position, transform.rotation);
				holdParticleLaser.transform.parent = transform;
			}
		}

		// If is touching the laser and the panete is shooting lasers
		if (touchingLaser&&panete.laserShooted) {
			// Reduce timer
			timer -= Time.deltaTime;
			// When the timer ends, deal damage to the player and display the blood screen
			if (timer <= 0) {
				GlobalVars.playerHealth -= laserDamage;
				playerObject.GetComponent<PlayerHealthScript>().hit=true;
				GameObject createdSound = (GameObject)Instantiate(impactSound, playerObject.transform.position, playerObject.transform.rotation); 
				createdSound.transform.parent = playerObject.transform; 
				timer = 0.2f;
			}
		}
	}
	
	// Is the player is touching the laser set true
	public virtual void OnTriggerEnter (Collider collider){
		
		if (collider.gameObject.tag == "Player") {
			touchingLaser = true;
		}
	}

	// If the player is not touching the laser set false
	public virtual void OnTriggerExit (Collider collider){
		
		if (collider.gameObject.tag == "Player") {
			touchingLaser = false;
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
