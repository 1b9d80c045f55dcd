/*
 * A pickup that, when the player touches it, spawns a pickup effect object, adds a random amount
 * to the shared magazine ammo and removes itself.
 */
using UnityEngine;
using System;

[Serializable] public class AmmoScript : MonoBehaviour
{
	public int weaponAmmo;	// How much ammo do I give to the player's magazine

	public GameObject pickUpAmmo;

	public virtual void Start()
	{
		// Integer Range excludes the upper bound, so this gives 1 to 5.
		weaponAmmo = UnityEngine.Random.Range(1, 6);
	}

	public virtual void Update()
	{
	}

	public virtual void OnTriggerEnter(Collider collider)
	{
		if (collider.transform.tag == "Player" && GlobalVars.magazineAmmo != GlobalVars.maxMagazineAmmo)
		{
			UnityEngine.Object.Instantiate(pickUpAmmo, transform.position, transform.rotation);
			GlobalVars.magazineAmmo += weaponAmmo;
			// Removing the object ends the pickup, so it is used once.
			UnityEngine.Object.Destroy(gameObject);

		}
	}

	public virtual void Main()
	{
	}
}
