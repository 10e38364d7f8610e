using UnityEngine;

public class ScrollCamScript : MonoBehaviour {
	private GameObject mainCam;
	// Use this for initialization
	void Start () {
		mainCam = GameObject.Find("Main Camera");
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the main camera in x, z and rotation but keeps its own height.
		this.transform.position = new Vector3(mainCam.transform.position.x , this.transform.position.y , mainCam.transform.position.z);
		this.transform.rotation = mainCam.transform.rotation;
	}
}
