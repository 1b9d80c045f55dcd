using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class PointCounter : MonoBehaviour {
	
	// Use for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Show the score
		int counter = GlobalVars.score;
		
		guiText.text = "Puntos: "+ counter;
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
