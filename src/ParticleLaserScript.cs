using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class ParticleLaserScript : MonoBehaviour {
	[HideInInspector] public PaneteGearScript panete;  // Panete
	
	// Use for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Get panete from scene
		panete = (PaneteGearScript) GameObject.Find("panetegear(Clone)").GetComponent(typeof(PaneteGearScript));
		
		// If the panete is dead or stop shooting the laser, destroy this particle laser
		if (!panete.laserShooted||panete.paneteHealth <=0) {
			Object.Destroy(gameObject);
		}

	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
