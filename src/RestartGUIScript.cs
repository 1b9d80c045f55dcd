using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class RestartGUIScript : MonoBehaviour {
	// Variable declarations
	[HideInInspector] public float counter;
	
	// Use for initialization
	public virtual void Start () {
		// Set the counter
		counter = 10;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Display the counter decreasing every second
		guiText.text = "REINICIO EN "+ Mathf.RoundToInt(counter);
		counter -= Time.deltaTime;
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
