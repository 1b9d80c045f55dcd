/*
 * Spawner that creates an enemy at a random offset in front of itself after a random interval,
 * counting every spawn in the shared enemiesCreated total; once that total passes 50 the intervals
 * lengthen. It explodes when its health runs out and is removed when the shared paneteDead flag is
 * set.
 */
using UnityEngine;

public class BasicSpawnerScript : MonoBehaviour {
	public Transform explosionEffect;
	public Transform enemy;
	[HideInInspector]
	public float creationTime;
	public float height = 1;
	
	public float spawnerHealth = 500;
	public Transform spawnerDestroyed;
	
	float counter = 0.0f;
	
	[HideInInspector]
	public int randomRightValue;
	[HideInInspector]
	public int randomForwardValue;
	
	public bool destroyable = false;
	
	// Use this for initialization
	void Start () {
		creationTime = Random.Range(3f,8f);
	}
	
	// Update is called once per frame
	void Update () {
		
		if(GlobalVars.enemiesCreated <= 50){
			CheckHealth ();
			
			counter += Time.deltaTime;
			if(counter > creationTime){
				// Integer ranges exclude the maximum: right offset -4 to 3 and forward offset 1 to
				// 3, lifted by height.
				randomRightValue = Random.Range(-4,4);
				randomForwardValue = Random.Range(1,4);
				
				Instantiate(enemy, transform.position + transform.right * randomRightValue + transform.forward * randomForwardValue + Vector3.up *height , transform.rotation);
				GlobalVars.enemiesCreated += 1;
				counter = 0;
				creationTime = Random.Range(3f,8f);
			}
				
		}
		else{
			CheckHealth ();
			
			counter += Time.deltaTime;
			if(counter > creationTime){
				randomRightValue = Random.Range(-4,4);
				randomForwardValue = Random.Range(1,4);
				
				Instantiate(enemy, transform.position + transform.right * randomRightValue + transform.forward * randomForwardValue + Vector3.up * height , transform.rotation);
				GlobalVars.enemiesCreated += 1;
				counter = 0;
				creationTime = Random.Range(6f,12f);
			}
		}
				
		if(GlobalVars.paneteDead == true) Destroy (gameObject);
	}
	
	public void CheckHealth(){
		if(spawnerHealth <= 0)
		{
			Instantiate(explosionEffect,transform.position, transform.rotation);
			
			Destroy (gameObject);
		}
	}
	
	public void OnCollisionEnter(Collision collider)
	{
		if(collider.gameObject.tag == "Bullet")
		{
			// Bullets are always consumed but only lower health when destroyable is set; 500
			// health at 50 damage takes ten hits.
			if(destroyable)
				spawnerHealth -= ((BasicBulletScript)collider.gameObject.GetComponent(typeof(BasicBulletScript))).bulletDamage;
			
			Destroy(collider.gameObject);
		}
	}
}
