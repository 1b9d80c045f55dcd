using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class GlobalVars : MonoBehaviour {
	
	// Variable declarations
	[System.NonSerialized] public static int score = 0;
	[System.NonSerialized] public static bool playerDetected = false;
	[System.NonSerialized] public static float playerHealth;
	[System.NonSerialized] public static int highScore = 0;
	[System.NonSerialized] public static bool isPaused = false;
	[System.NonSerialized] public static int currentAmmo;
	[System.NonSerialized] public static int maxCurrentAmmo;
	[System.NonSerialized] public static int magazineAmmo;
	[System.NonSerialized] public static int maxMagazineAmmo;
	[System.NonSerialized] public static int enemiesCreated = 0;
	
	// Tells whether the panete was killed
	[System.NonSerialized] public static bool paneteDead = false; 
	
	// Use for initialization
	public virtual void Start () {
	}
	
	// Update is called once per frame
	public virtual void Update () {

	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
