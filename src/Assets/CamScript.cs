/*
 * Each physics step, the camera moves 10% of the way toward a point one unit above the object
 * named "Player", and turns 10% toward looking just above it. Its z is -10 minus four times the
 * distance the player moved in that step, so faster movement pulls the camera back.
 */
using UnityEngine;
									
public class CamScript : MonoBehaviour {
	
	private GameObject playerObj;
	private Vector3 lastPos;
	
	void Start () {
		playerObj = GameObject.Find("Player");
		lastPos = playerObj.transform.position;
	}
	
	void FixedUpdate () {
		Vector3 lastCamPos = this.transform.position;
		// Moving 0.2 units in one step puts the target 0.8 units further back, at z -10.8.
		float dist = Vector3.Distance( lastPos , playerObj.transform.position) * 4.0f;
		this.transform.position = new Vector3(playerObj.transform.position.x,playerObj.transform.position.y+1.0f,-10.0f - dist);
		this.transform.position = Vector3.Lerp(lastCamPos , this.transform.position , 0.1f);
		Quaternion lastRot = this.transform.rotation;
		
		this.transform.LookAt(playerObj.transform.position + Vector3.up * 0.25f);
		
		this.transform.rotation = Quaternion.Slerp(lastRot , this.transform.rotation , 0.1f);
		
		lastPos = playerObj.transform.position;
	}
}
