using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class PaneteSpawnerScript : MonoBehaviour {
	// Set panete prefab to instantiate
	public GameObject paneteGear;
	public GameObject paneteMusic;
	
	// Use for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// If score = 50 spawn the panete
		if (GlobalVars.score == 50) {
			Instantiate(paneteGear, transform.position, transform.rotation);
			Instantiate(paneteMusic, transform.position, transform.rotation);
			Object.Destroy(gameObject);
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
