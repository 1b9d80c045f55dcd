using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class HighScoreCounter : MonoBehaviour {
	
	// Use for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Show the score and the high score
		guiText.text = "Puntuacion: "+ GlobalVars.score + "\n HighScore: " + GlobalVars.highScore;
	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
