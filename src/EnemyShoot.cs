/*
 * Fires one bullet from two units ahead every timeToShoot seconds, counted down on timeCounter,
 * pushing it with a force of bulletSpeed.
 */
using UnityEngine;

public class EnemyShoot : MonoBehaviour {
	private float timeCounter;
	
	public float timeToShoot = 5;
	
	public Transform bullet;
	public float bulletSpeed = 1000;
	
	// Use this for initialization
	void Start () {
		timeCounter = timeToShoot;
	}
	
	// Update is called once per frame
	void Update () {
		timeCounter -= Time.deltaTime;
		
		if(timeCounter <= 0)
			ShootingFunction();
	}
	
	public void ShootingFunction()
	{
		Transform bulletClone = (Transform)Instantiate (bullet, transform.position + transform.forward * 2,transform.rotation);
		bulletClone.rigidbody.AddForce(bulletClone.transform.forward * bulletSpeed);
				
		timeCounter = timeToShoot;
	}
}
