/*
 * Enemy controller run every frame: it checks for death, plays random ambient sounds, then picks a
 * behaviour from its distance to the player and the shared detected flag. Undetected enemies
 * wander; a nearby one stares, follows and then raises the alarm for all; detected enemies in
 * range chase and fire bursts. isMoving doubles as the speed multiplier, and counter and
 * timeCounter each serve two behaviours.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class BasicEnemyScript : MonoBehaviour {
	//Objetos
	public GameObject hitSound;
	public GameObject playSounds;
	
	public float speed = 1f;
	public float rotateSpeed = 30f;
	public float changeTime = .5f;
	
	public float distanceToPlayer = 5;
	public float distanceToPlayerDetected = 40;
	public float distanceForShooting = 15;
	//Health
	public float enemyHealth = 100f;
	public float enemyDamage = 10f;
	
	//Timers
	private float counter = 0f;
	private float directionCounter = 0f;
	
	//State variables
	public int isMoving = 0;
	
	//variables de movimiento
	public Vector3 forward = new Vector3();
	/// <summary>
	/// speed times isMoving, which is 0 standing, 2 wandering and 3 chasing; with speed 1 a chasing
	/// enemy moves 3 units per second.
	/// </summary>
	public float curSpeed;
	
	private GameObject playerObject;
	
	private int rotation = 1;
	public Transform enemyRagdoll;
	public Transform enemyWeapon;
	
	
	
	public Transform blood;
	
	public int damp = 5;
	
	[HideInInspector]
	public float soundCounter = 0;
	/// <summary>
	/// Starts at 5 seconds: first it delays the alarm while following, later it is the wait until
	/// the next shot.
	/// </summary>
	private float timeCounter = 5;
	
	//ShootVariables
	public Transform shootArea;
	public GameObject muzzleFlash;
	public GameObject shootingSound;
	
	public Transform bullet;
	public int numberOfShots = 0;
	
	/// <summary>
	/// Burst lengths, redrawn on every shot: 3 to 8 when in firing range, 1 to 4 when farther away.
	/// </summary>
	public int randomShots;
	public int randomShotsMoving;
	
	// Use this for initialization
	void Start () {
		animation["walk"].speed = 7;
		animation.CrossFade("idle_normal");
		soundCounter = 0;
		playerObject = GameObject.FindWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		CharacterController controller = (CharacterController)GetComponent(typeof(CharacterController));
		CheckHealth ();
		PlaySounds ();
		
		// A score of exactly five puts every enemy into the detected state.
		if(GlobalVars.score == 5)
			GlobalVars.playerDetected = true;
				
		if(playerObject)
		{
			//Caminando detras del player
			if(!GlobalVars.playerDetected && Vector3.Distance(transform.position, playerObject.transform.position) < distanceToPlayer)
			{
				// Undetected but closer than distanceToPlayer: face the player, and after 1.5
				// seconds start following at walking speed 3.
				animation.CrossFade("stop_pose");
				transform.LookAt(playerObject.transform);
				counter += Time.deltaTime;
				
				isMoving = 0;
				if(counter >= 1.5f)
				{
					isMoving = 3;
					animation.CrossFade("walk");
					animation["walk"].speed = 8;
					
					timeCounter -= Time.deltaTime;
					// This enemy's countdown sets the shared flag, so all enemies switch to
					// chasing.
					if(timeCounter <= 0)
						GlobalVars.playerDetected = true;
				}
			}
			else if(GlobalVars.playerDetected == true && Vector3.Distance(transform.position, playerObject.transform.position) < distanceToPlayerDetected)
			{
				LookAtPlayer();
				isMoving = 3;
				animation.CrossFade("walk");
				animation["walk"].speed = 8;
				
				//Disparar
				timeCounter -= Time.deltaTime;
				// timeCounter may already be at or below zero from the alarm countdown, so a newly
				// alerted enemy can fire at once.
				if(timeCounter <= 0)
					ShootingFunction();
					
				// Inside distanceForShooting the enemy stops and aims while still turning towards
				// the player; otherwise it keeps walking towards them.
				if(Vector3.Distance(transform.position, playerObject.transform.position) < distanceForShooting)
				{
					isMoving = 0;
					animation.CrossFade("idle_aim");
				}
				else
				{
					isMoving = 3;
					animation.CrossFade("walk");
				}
			}
			else
			{
				SetRandomDirection();
				SetRandomMovement();
				animation["walk"].speed = 7;
			}
			
			forward = transform.TransformDirection(Vector3.forward);
			curSpeed = speed * isMoving;
			controller.SimpleMove(forward * curSpeed);
		}
		else
		{
			isMoving = 0;
			animation.CrossFade("idle_normal");
		}
		
		//if the player game object is destroyed, then enemies will be destroyed
		if(GlobalVars.paneteDead == true) 
			Destroy (gameObject);
			
	}
	
	public void LookAtPlayer()
	{
		if(playerObject)
		{
			// Look rotation viewing vector
			Quaternion rot = Quaternion.LookRotation(playerObject.transform.position - transform.position);
		    // Dampen towards the target rotation
		    transform.rotation = Quaternion.Slerp(transform.rotation, rot, Time.deltaTime * damp);
		}
	}
	
	public void PlaySounds()
	{
		soundCounter -= Time.deltaTime;
		
		if(soundCounter <= 0){
			soundCounter = Random.Range(3f,10f);
		
			GameObject createdSound = (GameObject)Instantiate(playSounds,transform.position,transform.rotation);
			createdSound.transform.parent = transform;
		}
	}
	
	public void SetRandomMovement()
	{
		counter += Time.deltaTime;
		
		if(counter >= 1)
		{
			float random = Random.Range(0.0f,4.0f);
			
			// Float range 0 to 4, so each second the enemy pauses or wanders with about even odds.
			if(random >= 2)
			{
				counter = 0;
				isMoving = 0;
				animation.CrossFade("idle_normal");
			}
			else
			{
				counter = 0;
				isMoving = 2;
				animation.CrossFade("walk");
			}
		}
	}
	
	public void SetRandomDirection()
	{
		directionCounter += Time.deltaTime;
		
		if(directionCounter >= 5)
		{	
			float random = Random.Range(0.0f,6.0f);
			
			if(random >= 4)
			{
				rotation = 0;
				directionCounter = 0;
			}
			else if(random >= 2 && random < 4)
			{
				rotation = 1;
				directionCounter = 0;
			}
			else
			{
				rotation = -1;
				directionCounter = 0;
			}
		}
		
		transform.Rotate(0, rotation * rotateSpeed * Time.deltaTime, 0);
	}
	
	public void CheckHealth()
	{
		if(enemyHealth <= 0)
		{
			// Leaves a ragdoll and throws the weapon copy forward and slightly right before
			// counting the kill.
			Instantiate(enemyRagdoll,transform.position, transform.rotation);
			Transform weaponRagdoll = (Transform)Instantiate(enemyWeapon,transform.position + transform.forward * 2, transform.rotation);
			   	weaponRagdoll.rigidbody.AddForce(transform.forward * 80 + transform.right * 30);
			GlobalVars.score += 1;
			Destroy (gameObject); 
		}
	}
	
	public void ShootingFunction()
	{
		// The bullet starts one unit ahead and half a unit up, and is pushed forward with a force
		// of 800.
		Transform bulletClone = (Transform)Instantiate (bullet,transform.position + transform.forward + transform.up/2 ,transform.rotation);
		bulletClone.rigidbody.AddForce(transform.forward * 800);
		
		GameObject createdFlash = (GameObject)Instantiate(muzzleFlash,shootArea.position,shootArea.rotation);
		GameObject createdSound = (GameObject)Instantiate(shootingSound,shootArea.position,shootArea.rotation);
		
		numberOfShots += 1;
		randomShots = Random.Range(3,9);
		randomShotsMoving = Random.Range(1,5);
		
		if(createdFlash)
      		createdFlash.transform.parent = shootArea;
			
		if(createdSound)
      		createdSound.transform.parent = shootArea;
		
		if(Vector3.Distance(transform.position, playerObject.transform.position) < distanceForShooting)
		{
			// Example: if the fresh draw is 4 on the fourth shot, the burst ends and the next
			// waits 1 to 5 seconds; otherwise 0.15 seconds.
			if(numberOfShots >= randomShots)
			{
				numberOfShots = 0;
				timeCounter = Random.Range(1f,5f);
			}
			else
				timeCounter = .15f;
		}
		else
		{
			// Out of range, gaps are 0.25 seconds and pauses 1.5 to 6.5 seconds.
			if(numberOfShots >= randomShotsMoving)
			{
				numberOfShots = 0;
				timeCounter = Random.Range(1.5f,6.5f);
			}
			else
				timeCounter = .25f;
		}
	}
	
	void OnCollisionEnter(Collision collider)
	{
		if(collider.gameObject.tag == "Bullet")
		{
			// Damage comes from the hitting bullet; with the default 50, two hits kill an enemy
			// with 100 health.
			enemyHealth -= ((BasicBulletScript)collider.gameObject.GetComponent(typeof(BasicBulletScript))).bulletDamage;
			
			Instantiate (blood,transform.position,transform.rotation);
			GameObject createdSound = (GameObject)Instantiate (hitSound,transform.position,transform.rotation);
			createdSound.transform.parent = transform;
			
			Destroy(collider.gameObject);
		}
		else if(collider.gameObject.tag == "Water")
		{
			// Water removes the enemy without a ragdoll or score.
			Destroy (gameObject);
		}
	}
}
