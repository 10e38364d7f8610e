/*
 * Moves a character from digit buttons. Pressing 1-2-3-4 in cycle adds rightward speed, pressing
 * 7-8-9-0 adds leftward speed, and holding 4 and 7 jumps. Update buffers presses and runs the
 * clock, and FixedUpdate consumes the buffer, applies gravity and friction, and resolves raycast
 * hits by layer: layer 0 stops movement, layer 8 sets the checkpoint, and layer 9 kills. The clock
 * starts on the first progress and stops at "CheckpointFinal", which may store a new record in
 * PlayerPrefs. Holding 1 and 0 after finishing resets the run.
 */
using UnityEngine;
using System.Collections;

public class PlayerScript : MonoBehaviour {
	private ArrayList inputArray;
	private ArrayList readingInput;
	/// <summary>
	/// Kept across steps, so a cycle can span frames; a press counts only if it directly follows
	/// its predecessor in the cycle.
	/// </summary>
	private int lastButton = 0;
	
	/// <summary>
	/// Per-step displacement, added to the position once in each FixedUpdate.
	/// </summary>
	private float xMove = 0;
	private float yMove = 0;
	
	private GameObject currentCheckpoint;
	private GameObject checkpointIndicator;
	
	private bool dead = false;
	private int deadCount = 0;
	private GameObject dinoModel;
	private GameObject dinoDeadModel;
	
	private GameObject dinoMesh;
	private GameObject dinoDeadMesh;
	
	/// <summary>
	/// Counts physics steps since the last accepted press; above 10, the idle animation plays
	/// instead of run.
	/// </summary>
	private int timeSinceInput = 0;
	
	/// <summary>
	/// Counts steps since the last ground contact; jumping stays possible while it is under 6.
	/// </summary>
	private int airTime = 0;
	
	private bool goingRight = true;
	
	/// <summary>
	/// Becomes false on reaching "CheckpointFinal", which stops the clock from restarting until the
	/// 1+0 reset.
	/// </summary>
	private bool allowCount = true;
	private float nextSecond = 1.0f;
	private bool counting = false;
	private int seconds = 0;
	private int minutes = 0;
	/// <summary>
	/// With no stored record, the default is 99:99, so the first finish under 99 minutes replaces
	/// it.
	/// </summary>
	private int recordSecs = 99;
	private int recordMins = 99;
	
	private Vector3 startPos;
	
	// Use this for initialization
	void Start () {
		recordSecs = PlayerPrefs.GetInt("dinoSeconds", 99);
		recordMins = PlayerPrefs.GetInt("dinoMins", 99);
		
		nextSecond = Time.time + 1;
		inputArray = new ArrayList();
		readingInput = new ArrayList();
		checkpointIndicator = GameObject.Find("Sphere");
		dinoModel = GameObject.Find("dino01");
		dinoDeadModel = GameObject.Find("dino02");
		dinoMesh = dinoModel.transform.Find("Armature").Find("Cube").gameObject;
		dinoDeadMesh = dinoDeadModel.transform.Find("Armature").Find("Cube").gameObject;
		
		dinoDeadMesh.renderer.enabled = false;
		
		startPos = this.transform.position;
	}
	
	void OnGUI () {
		string theSeconds = seconds.ToString();
		// Pads to two digits, so 5 seconds shows as 1:05.
		if(seconds < 10){
			theSeconds = "0" + theSeconds;
		}
		GUILayout.Label("Time: " + minutes.ToString() + ":" + theSeconds);
		
		theSeconds = recordSecs.ToString();
		if(recordSecs < 10){
			theSeconds = "0" + theSeconds;
		}
		GUILayout.Label("Record: " + recordMins.ToString() + ":" + theSeconds);
		
		if(allowCount == false){
			GUILayout.Label("Hold 1 + 0 to restart");
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Adding one to nextSecond, rather than setting it from the current time, keeps the ticks
		// from drifting; at most one second is added per frame.
		if(counting == true && Time.time > nextSecond){
			nextSecond++;
			seconds++;
			if(seconds == 60){
				seconds = 0;
				minutes++;
			}
		}
		// GetButtonDown is true only in the frame of the press, so buffering here keeps presses
		// made between physics steps.
		if(Input.GetButtonDown("1")){
			inputArray.Add(1);	
		}
		if(Input.GetButtonDown("2")){
			inputArray.Add(2);	
		}
		if(Input.GetButtonDown("3")){
			inputArray.Add(3);	
		}
		if(Input.GetButtonDown("4")){
			inputArray.Add(4);	
		}
		if(Input.GetButtonDown("0")){
			inputArray.Add(0);	
		}
		if(Input.GetButtonDown("9")){
			inputArray.Add(9);	
		}
		if(Input.GetButtonDown("8")){
			inputArray.Add(8);	
		}
		if(Input.GetButtonDown("7")){
			inputArray.Add(7);	
		}
	}
	
	void FixedUpdate () {
		if(allowCount == false && Input.GetButton("1") && Input.GetButton("0")){
			this.transform.position = startPos;
			// The indicator sits one unit below the start, so a later respawn at the indicator
			// plus one unit up lands exactly on startPos.
			checkpointIndicator.transform.position = startPos - Vector3.up;
			allowCount = true;
			seconds = 0;
			minutes = 0;
			goingRight = true;
		}
		// Presses are checked in order. With lastButton 4 and presses 1 then 2 in one step, both
		// move right.
		for(int i = 0; i < inputArray.Count; i++){
			switch((int)inputArray[i]){
			case 1:
				if(lastButton == 4){
					Progress("right");
				}
				break;
			case 2:
				if(lastButton == 1){
					Progress("right");
				}
				break;
			case 3:
				if(lastButton == 2){
					Progress("right");
				}
				break;
			case 4:
				if(lastButton == 3){
					Progress("right");
				}
				break;
			case 0:
				if(lastButton == 7){
					Progress("left");
				}
				break;
			case 9:
				if(lastButton == 0){
					Progress("left");
				}
				break;
			case 8:
				if(lastButton == 9){
					Progress("left");
				}
				break;
			case 7:
				if(lastButton == 8){
					Progress("left");
				}
				break;
			}
			// Every press is recorded, even a wrong one, so an out-of-order press breaks the
			// chain.
			lastButton = (int)inputArray[i];
		}
		inputArray = new ArrayList();
		
		// Holding the buttons sets the upward speed to 0.7 on each of up to six steps; gravity
		// then takes 0.05 per step away.
		if(airTime < 6 && Input.GetButton("4") && Input.GetButton("7") && dead == false){
			yMove = 0.7f;
		}
		airTime++;
		
		// Landing sets yMove to exactly 0, so the stronger 0.9 friction applies only on the
		// ground.
		if(yMove == 0){
			xMove *= 0.9f;
		} else {
			xMove *= 0.99f;
		}
		yMove -= 0.05f;
		
		Vector3 rayOrigin = this.transform.position;
		// The ray follows this step's motion, with its length set to the step's distance plus
		// 0.05.
		Ray theRay = new Ray(rayOrigin , new Vector3(xMove , yMove , 0));
		RaycastHit hit = new RaycastHit();
		float theDist = (new Vector3(xMove , yMove , 0)).magnitude;
		if(Physics.Raycast(theRay , out hit , theDist + 0.05f)){
			if(hit.collider.gameObject.layer == 0){
				Vector3 moveAmt = new Vector3(xMove , yMove , 0);
				moveAmt.Normalize();
				// Places the character one unit back from the hit point along its motion.
				this.transform.position = theRay.origin + moveAmt * (hit.distance - 1);
				xMove = 0;
				yMove = 0;
			} else if(hit.collider.gameObject.layer == 8){
				// Puts the indicator at the checkpoint's bottom face: its centre minus half its y
				// scale.
				checkpointIndicator.transform.position = hit.collider.gameObject.transform.position - 0.5f * Vector3.up * hit.collider.gameObject.transform.localScale.y;
				currentCheckpoint = hit.collider.gameObject;
				
				if(hit.collider.gameObject.name == "CheckpointFinal"){
					if(counting == true){
						// Minutes are compared first and seconds only on a tie, so 1:25 replaces a
						// 1:30 record.
						if(recordMins > minutes){
							recordSecs = seconds;
							recordMins = minutes;
						} else if(recordMins == minutes && recordSecs > seconds){
							recordSecs = seconds;
							recordMins = minutes;
						}
						
						PlayerPrefs.SetInt("dinoSeconds" , recordSecs);
						PlayerPrefs.SetInt("dinoMins" , recordMins);
					}
					allowCount = false;
					counting = false;
				}
			} else if(hit.collider.gameObject.layer == 9){
				// While dead, Progress ignores input and jumping is blocked for 40 steps.
				dead = true;
				deadCount = 40;
				dinoDeadModel.animation["die"].time = 0;
				dinoDeadModel.animation["die"].speed = 0.5f;
				dinoDeadModel.animation.Play("die");
				dinoDeadMesh.renderer.enabled = true;
				dinoMesh.renderer.enabled = false;
			}
		}
		this.transform.position += new Vector3(xMove , yMove , 0);
		
		theRay = new Ray(this.transform.position , -Vector3.right);
		hit = new RaycastHit();
		if(Physics.Raycast(theRay , out hit , 0.5f) && hit.collider.gameObject.layer == 0){
			this.transform.position = new Vector3(hit.point.x + 0.5f , this.transform.position.y , 0);
			// Reverses and halves the horizontal speed, so 0.4 becomes -0.2.
			xMove *= -0.5f;
		}
		
		theRay = new Ray(this.transform.position , Vector3.right);
		hit = new RaycastHit();
		if(Physics.Raycast(theRay , out hit , 0.5f) && hit.collider.gameObject.layer == 0){
			this.transform.position = new Vector3(hit.point.x - 0.5f , this.transform.position.y , 0);
			xMove *= -0.5f;
		}
		
		theRay = new Ray(this.transform.position , -Vector3.up);
		hit = new RaycastHit();
		// Only while level or falling, the character snaps one unit above the ground, and yMove
		// and airTime are cleared.
		if(Physics.Raycast(theRay , out hit , 1.05f) && hit.collider.gameObject.layer == 0 && yMove <= 0){
			airTime = 0;
			this.transform.position = new Vector3(this.transform.position.x , hit.point.y + 1.0f , 0);
			if(yMove < -0.5f){
				dinoModel.animation.Play("rise");
			}
			yMove = 0;
		}
		
		if(dead == true){
			deadCount--;
			if(deadCount == 0){
				dead = false;
				// Respawns one unit above the indicator, which is either the last checkpoint's
				// bottom or one unit below the start.
				this.transform.position = checkpointIndicator.transform.position + Vector3.up;
				dinoDeadMesh.renderer.enabled = false;
				dinoMesh.renderer.enabled = true;
				dinoDeadModel.animation.Play("other");
			}
		}
		
		if(yMove > 0){
			dinoModel.animation.Play("rise");
		} else if(yMove < -0.5f){
			dinoModel.animation.CrossFade("fall");
		} else if(timeSinceInput > 10){
			dinoModel.animation.CrossFade("idle");
		} else {
			dinoModel.animation.CrossFade("run");
		}
		
		timeSinceInput++;
		
		Quaternion lastRot = dinoModel.transform.rotation;
		
		// Sets the flat facing first; if ground lies below, a rotation aligned to the slope
		// replaces it.
		if(goingRight == true){
			dinoModel.transform.eulerAngles = new Vector3(0 , 90 , 0);
		} else {
			dinoModel.transform.eulerAngles = new Vector3(0 , -90 , 0);
		}
		
		theRay = new Ray(this.transform.position , -Vector3.up);
		hit = new RaycastHit();
		if(Physics.Raycast(theRay , out hit , 1.1f) && hit.collider.gameObject.layer == 0){
			dinoModel.transform.rotation = Quaternion.LookRotation(hit.normal , Vector3.right);
			if(goingRight == true){
				dinoModel.transform.Rotate(-90 , 90 , 90);
			} else {
				dinoModel.transform.Rotate(90 , 0 , 0);
			}
			// Blending lastRot here as well moves the grounded rotation 19% toward the target per
			// step (1 - 0.9 × 0.9), against 10% in the air.
			lastRot = Quaternion.Slerp(lastRot , dinoModel.transform.rotation , 0.1f);
		}
		dinoModel.transform.rotation = Quaternion.Slerp(lastRot , dinoModel.transform.rotation , 0.1f);
		// The second model blends toward the first model's already-blended rotation, so it trails
		// slightly.
		dinoDeadModel.transform.rotation = Quaternion.Slerp(lastRot , dinoModel.transform.rotation , 0.1f);
	}
	
	/// <summary>
	/// Starts the clock on the first accepted press if it is allowed. A press adds 0.2 speed on the
	/// ground and 0.05 in the air.
	/// </summary>
	void Progress(string theDirection){
		if(dead == false){
			if(counting == false && allowCount == true){
				counting = true;
				nextSecond = Time.time + 1;
			}
			if(theDirection == "right"){
				goingRight = true;
				if(yMove == 0){
					xMove += 0.2f;
				} else {
					xMove += 0.05f;
				}
			} else {
				goingRight = false;
				if(yMove == 0){
					xMove -= 0.2f;
				} else {
					xMove -= 0.05f;
				}
			}
			timeSinceInput = 0;
		}
	}
}
