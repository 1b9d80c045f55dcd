/*
 * Refills the player's magazine from a trigger volume and spawns a pick-up object at the box's
 * position.
 */
using UnityEngine;

public class AmmoBoxScript : MonoBehaviour {

	public GameObject pickUpAmmo;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider collider)
	{
		// With a full magazine both the pick-up object and the refill are skipped.
		if(collider.transform.tag == "Player" && GlobalVars.magazineAmmo != GlobalVars.maxMagazineAmmo)
		{
			Instantiate(pickUpAmmo,transform.position, transform.rotation);
			GlobalVars.magazineAmmo = GlobalVars.maxMagazineAmmo;
		}
	}
}
