using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class PaneteGearScript : MonoBehaviour {
	public double paneteHealth; // Panete's HP
	[HideInInspector] public double initialPaneteHealth; // Initial HP
	public GameObject finishGUI; // GUI of panete win
	
	// Attack Variables
	public GameObject[] rockets; // Rocket prefab
	public float shootTimer;
	public GameObject bullet; // Bullet prefab
	public GameObject muzzleFlash; // Muzzle flash
	public bool rocketModeActivated;
	
	// For search its own position
	public int damp = 5;
	
	// Explosions Variables
	public GameObject[] explosions;
	public int i;
	public float explosionTime;
	public float dieTime;
	public GameObject explosionSound;
	public GameObject explosionEffect;
	public GameObject paneteDiesSound; // Panete Dies Sound Prefab
	public GameObject paneteDiesEffect; // Panete Dies Effect Prefab

	// Laser Attack
	public GameObject laserTarget; // Laser Target Prefab
	public Transform laserCreator1; // Laser Creator 
	public Transform laserCreator2; // Laser Creator
	public GameObject laserCharge; // Laser Is Charging Prefab
	public GameObject laser; // Laser Prefab
	public float timer;
	public float chargingTimer;
	public float shootingTimer;
	
	// Panete GUI
	public GameObject paneteGUI;
	public bool finishedShoot;
	[HideInInspector] public GameObject playerObject; // Player
	[HideInInspector] public GameObject laser1; // Holder for laser 1
	[HideInInspector] public GameObject laser2; // Holder for laser 2
	[HideInInspector] public GameObject laserCharge1; // Holder for laser charge
	[HideInInspector] public GameObject laserCharge2; // Holder for laser charge
	[HideInInspector] public GameObject targetBox;  // Holder for taget box
	[HideInInspector] public bool laserCharged;  // Tell if Panete is charging
	[HideInInspector] public bool laserShooted;  // Tell if panete is shooting
	[HideInInspector] public bool laserDestroyed;  // Tell if panete finish shoot
	
	// Sounds And Effects
	public GameObject laserChargeSound;
	public GameObject laserShootSound;
	[HideInInspector] public CameraShakeScript camerashake; // Camera shake
	
	// Damage Areas
	public GameObject headDamageCounter;
	public GameObject armDamageCounterR;
	public GameObject armDamageCounterL;
	public GameObject chestDamageCounter;
	[HideInInspector] public PaneteDamageScript headDamageCounterScript;
	[HideInInspector] public PaneteDamageScript armDamageCounterRScript;
	[HideInInspector] public PaneteDamageScript armDamageCounterLScript;
	[HideInInspector] public PaneteDamageScript chestDamageCounterScript;
    public Vector3 localPositionGUI;
	
	public PaneteGearScript () {
		shootTimer = 0.2f;
		explosionTime = 0.6f;
		dieTime = 5;
        chargingTimer = 2;
        shootingTimer = 4;
	}
	
	// Use for initialization
	public virtual void Start () {
		// Set Game Variables
		rocketModeActivated = false;
		
		// Set GUI
		localPositionGUI.x= 0.9f;
		localPositionGUI.y= 0.9f;
		localPositionGUI.z = 0;
		Instantiate(paneteGUI, localPositionGUI, transform.rotation);
		
		// Set Scripts
		headDamageCounterScript= (PaneteDamageScript)headDamageCounter.GetComponent(typeof(PaneteDamageScript));
		armDamageCounterLScript = (PaneteDamageScript)armDamageCounterL.GetComponent(typeof(PaneteDamageScript));
		armDamageCounterRScript = (PaneteDamageScript)armDamageCounterR.GetComponent(typeof(PaneteDamageScript));
		chestDamageCounterScript= (PaneteDamageScript)chestDamageCounter.GetComponent(typeof(PaneteDamageScript));
		
		// Set initial HP
		initialPaneteHealth = paneteHealth;
		
		// Get the player
		playerObject = GameObject.FindWithTag("Player");
		
		// Start animation
		animation.Play("panete_start");
		timer = 5;
		
		// Set animation speed
		animation["panete_load"].speed = 2;
		animation["panete_unload"].speed = 2;
	}
	
	// Update is called once per frame
	public virtual void Update () {

		
		// Panete Atack
		if (!animation.IsPlaying("panete_start")&&paneteHealth>0) {
			LaserAttack();
		}
		// If dies, explode
		else if (paneteHealth <=0) {
			// Destroy what was loaded
			if (laserCharge1) {
				Object.Destroy(laserCharge1);
			}
			if (laserCharge2) {
				Object.Destroy(laserCharge2);
			}
			if (laser1) {
				Object.Destroy(laser1);
			}
			if (laser2) {
				Object.Destroy(laser2);
			}
			if (targetBox) {
				Object.Destroy(targetBox);
			}
			laserCharged = false;
			laserShooted = false;
			finishedShoot = false;
			
			// Set health to 0
			paneteHealth = 0;
			
			// Reduce timer
			explosionTime -= Time.deltaTime;
			dieTime -= Time.deltaTime;
			
			// When the timer stop, explode
			if (explosionTime <=0) {
				// Set a random explosion and explode it
				i = Random.Range(0,6);
				
				GameObject instExp = (GameObject)Instantiate(explosionEffect, explosions[i].transform.position, explosions[i].transform.rotation); 
				instExp.transform.parent = explosions[i].transform;
				// Play the sound
				Instantiate(explosionSound, explosions[i].transform.position, explosions[i].transform.rotation);
				
				// Reset the timer
				explosionTime = 0.2f;
			}
			if (dieTime <=0) {
				// Play sound
				Instantiate(paneteDiesSound, transform.position, transform.rotation);
				
				// All explode
				for (i = 0; i <= 5; i++) {
					Instantiate(paneteDiesEffect, explosions[i].transform.position, explosions[i].transform.rotation);
				}
				
				// Set a bool to say that the panete was die for the enemyScript
				GlobalVars.paneteDead = true;
				
				// Set win GUI
				localPositionGUI.x= 0.5f;
				localPositionGUI.y= 0.5f;
				localPositionGUI.z = 0;
				Instantiate(finishGUI, localPositionGUI, transform.rotation);
				
				// Destroy Panete
				Object.Destroy(gameObject);
			}
		}
		
		// Check every damage areas to see if it takes damage
		// Set the panete's HP
		if (headDamageCounterScript.areaDamaged) {
			paneteHealth -= (headDamageCounterScript.bulletDamage*4);
			headDamageCounterScript.areaDamaged = false;
		}
		else if (armDamageCounterRScript.areaDamaged) {
			paneteHealth -= armDamageCounterRScript.bulletDamage;
			armDamageCounterRScript.areaDamaged = false;
		}
		else if (armDamageCounterLScript.areaDamaged) {
				paneteHealth -= armDamageCounterLScript.bulletDamage;
			armDamageCounterLScript.areaDamaged = false;
		}
		else if (chestDamageCounterScript.areaDamaged) {
			paneteHealth -= (chestDamageCounterScript.bulletDamage*2);
			chestDamageCounterScript.areaDamaged = false;
		}
		
	}
	
	// Run the panete's laser attack cycle
	public virtual void LaserAttack () {
		
		// Make lasers look at target box
		if (targetBox) {
			transform.LookAt(targetBox.transform);
			laserCreator1.LookAt(targetBox.transform);
			laserCreator2.LookAt(targetBox.transform);
		}
		
		// Decrease timer, if the timer stops, do the panete's attack, if not, keep looking at the player
		timer -= Time.deltaTime;
		
		if (timer <=0) {
			// Atack!
			animation.Stop();
			
			if (!finishedShoot) {
				// Create charge if it isnt
				if (!laserCharged) {
					CreateCharge();
					laserCharged = true; // Tell the panete the laser charge is ready
				}
				
				chargingTimer -= Time.deltaTime;
				if (chargingTimer <= 0) {
					// Shoot laser
					if (!laserShooted) {
						CreateLaser();
						laserShooted = true;
					}
					
					shootingTimer -= Time.deltaTime;
				}
				
				// Destroy laser and targetbox
				if (shootingTimer <=0) {
					Object.Destroy(laser1);
					Object.Destroy(laser2);
					Object.Destroy(targetBox);
					chargingTimer = 2;
					shootingTimer = 4;
					timer = 5;
					finishedShoot = true;
				}
			}
			else {
				// Set bools to default
				laserCharged = false;
				laserShooted = false;
				finishedShoot = false;
			}
		}
		else {
			LookAtPlayer();
		}
	}
	
	// Process the "See and attack" part of the panete, this one makes him look at the player once he see him
	public virtual void LookAtPlayer() {
		
		if (playerObject) {
			Quaternion  newRotation = Quaternion.LookRotation(playerObject.transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * damp); // Rotation Mode
			animation.CrossFade("panete_idle"); // Animation Mode
		}
	}
	
	// When panete beggins the laser attack, create its ready charge
	public virtual void CreateCharge() {
		// Set targetBox
		if (!targetBox) {
			targetBox = (GameObject)Instantiate(laserTarget, playerObject.transform.position, playerObject.transform.rotation);
		}
		// Set the charges
		if (!laserCharge1) {
			laserCharge1 = (GameObject)Instantiate(laserCharge, laserCreator1.position, laserCreator1.rotation);
			laserCharge1.transform.parent = laserCreator1;
			Instantiate(laserChargeSound, transform.position, transform.rotation);
		}
		if (!laserCharge2) {
			laserCharge2 = (GameObject)Instantiate(laserCharge, laserCreator2.position, laserCreator2.rotation);
			laserCharge2.transform.parent = laserCreator2;
		}
	}
	
	// When panete is ready to shoot, create the laser and destroy its charges
	public virtual void CreateLaser() {
		// Destroy the charges
		Object.Destroy(laserCharge1);
		Object.Destroy(laserCharge2);
		// Create the lasers
		if (!laser1) {
			laser1 = (GameObject)Instantiate(laser, laserCreator1.position, laserCreator1.rotation);
			laser1.transform.parent = laserCreator1;
			Instantiate(laserShootSound, transform.position, transform.rotation);
		}
		if (!laser2) {
			laser2 = (GameObject)Instantiate(laser, laserCreator2.position, laserCreator2.rotation);
			laser2.transform.parent = laserCreator2;
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
