using UnityEngine;

public class CheckpointScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Hidden from the start; the collider stays in place.
		this.renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
