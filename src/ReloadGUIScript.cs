using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class ReloadGUIScript : MonoBehaviour {
	// Variable declarations
	public ShootScript shootScript;
	
	// Use for initialization
	public virtual void Start () {
		// Find the player's shootScript
		shootScript = (ShootScript) GameObject.FindWithTag("Player").GetComponent(typeof(ShootScript));
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// If the player finished reload, destroy the gui
		if (!shootScript.reloading) {
			Object.Destroy(gameObject);
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
