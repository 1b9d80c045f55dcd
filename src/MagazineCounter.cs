using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class MagazineCounter : MonoBehaviour {
	
	// Use for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Show the total ammo
		int magazineAmmo = GlobalVars.magazineAmmo;
		
		guiText.text = "Municion total: "+ magazineAmmo;
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
