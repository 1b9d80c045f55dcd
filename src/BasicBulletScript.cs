/*
 * Player bullet that removes itself after five seconds, when farther than destroyDistance from the
 * main camera, or on hitting the object named Terrain; enemies and spawners read its bulletDamage
 * when it hits them.
 */
using UnityEngine;

public class BasicBulletScript : MonoBehaviour {
	public float destroyDistance = 1000;
	public float bulletDamage = 50f;
	
	public float counter = 5f;
	
	// Use this for initialization
	void Start () {
	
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
		if(Vector3.Distance(transform.position, Camera.main.transform.position) > destroyDistance)
			Destroy(gameObject);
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
	}
}
