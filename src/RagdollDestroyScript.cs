using UnityEngine;

// Attribute that makes the class serializable to show us all fields
[System.Serializable]
public class RagdollDestroyScript : MonoBehaviour {
	public float timer; // Timer
	public Transform puff; // Puff
	
	public RagdollDestroyScript () {
		timer = 2;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		// Destroy itself when timer stops
		timer -= Time.deltaTime;
		if (timer <=0) {
			Object.Destroy(gameObject);
		}

	}
	
	public virtual void Main () {
		// Virtual functions need an implementation to compile
	}
}
