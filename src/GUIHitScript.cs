/*
 * Removes its object four seconds after it appears, counting down with frame time.
 */
using UnityEngine;

public class GUIHitScript : MonoBehaviour {
	
	[HideInInspector]
	public float counter = 4;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		counter -= Time.deltaTime;
		
		if(counter <= 0)
			Destroy(gameObject);
	}
}
