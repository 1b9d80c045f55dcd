using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class CameraShakeScript : MonoBehaviour {
	// Shakes the camera; the panete keeps a reference to it
}
