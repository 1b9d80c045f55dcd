using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class PauseScript : MonoBehaviour {
	
	// Use for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Unpause when you press the pause button again
		if (Input.GetKeyDown(KeyCode.Escape) && GlobalVars.isPaused) {
			// Restore normal time and unpause the game
			Time.timeScale = 1;
			GlobalVars.isPaused = false;
			Object.Destroy(gameObject);
		}
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
