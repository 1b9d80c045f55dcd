using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class PaneteDamageScript : MonoBehaviour {
	public int bulletDamage;  // Damnage taken
	public bool areaDamaged;  // Tell if the parte of the panete was hitted
	public GameObject sparkSystem;  // Spark system prefab
	[HideInInspector] public GameObject holdSparkSystem;  // Holder to manipulate the spark system
	
	// Use for initialization
	public virtual void Start () {
		areaDamaged = false;
	}
	
	// Update is called once per frame
	public virtual void Update () {

	}
	
	// Process if a bullet hitted an area of the panete
	public virtual void OnCollisionEnter (Collision collider) {
		if (collider.gameObject.tag == "Bullet") {
			bulletDamage = (int)collider.gameObject.GetComponent<BasicBulletScript>().bulletDamage;
			areaDamaged = true;
			holdSparkSystem = (GameObject)Instantiate(sparkSystem, collider.transform.position, collider.transform.rotation);
			holdSparkSystem.transform.parent = transform;
			Object.Destroy(collider.gameObject);  // Destroy the bullet
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
