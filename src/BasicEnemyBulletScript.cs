/*
 * Enemy bullet that hurts the player by lowering the shared health value and flagging their
 * PlayerHealthScript as hit, then removes itself. It also disappears after five seconds, beyond
 * destroyDistance from the player, or on touching terrain or an enemy.
 */
using UnityEngine;

public class BasicEnemyBulletScript : MonoBehaviour {
	public float destroyDistance = 1000;
	public float bulletDamage = 3f;
	
	public float counter = 5f;
	
	[HideInInspector]
	public GameObject playerObject;
	public GameObject impactSound;
	
	// Use this for initialization
	void Start () {
		playerObject = GameObject.FindWithTag ("Player");
	}
	
	// Update is called once per frame
	void Update () {
		CheckBulletDistance ();
		
		counter -= Time.deltaTime;
		if(counter < 0)
			Destroy(gameObject);
	}
	
	public void CheckBulletDistance()
	{
		// Without a player, only the five-second timer removes the bullet.
		if(playerObject)
		{
			if(Vector3.Distance(transform.position, playerObject.transform.position) > destroyDistance)
				Destroy(gameObject);
		}
	}
	
	public void CreateDecal()
	{
	}
	
	public void CreateWaterDecal()
	{
	}
	
	void OnCollisionEnter(Collision collider)
	{
		if(collider.gameObject.name == "Terrain")
			Destroy (gameObject);
			
		if(collider.gameObject.tag == "Enemy")
			Destroy (gameObject);
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// Player contact arrives as a trigger, not a collision, and the impact sound is parented
		// to the player so it follows them.
		if(collider.gameObject.tag == "Player")
		{
			GlobalVars.playerHealth -= bulletDamage;
			((PlayerHealthScript)collider.gameObject.GetComponent(typeof(PlayerHealthScript))).hit = true;
			
			GameObject createdSound = (GameObject)Instantiate (impactSound,collider.transform.position,collider.transform.rotation);
			createdSound.transform.parent = collider.transform;
			Destroy(gameObject);
		}
	}
}
