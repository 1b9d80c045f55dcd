using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class PaneteGUIScript : MonoBehaviour {
	// Variable declarations
	public PaneteGearScript paneteDamage; // Panete

	// Use for initialization
	public virtual void Start () {
		// Find the Panete
		paneteDamage = (PaneteGearScript) GameObject.FindWithTag("PaneteGear").GetComponent(typeof(PaneteGearScript));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Show the panete's health GUI
		guiText.text = "Boss Health: "+ paneteDamage.paneteHealth;
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
