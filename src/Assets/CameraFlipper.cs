using UnityEngine;

public class CameraFlipper : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		//capture current eye position in space coordinates
		if (Input.GetKeyDown("f")) {
			Vector3 pBefore = transform.GetChild(0).position;
			
			transform.Rotate(transform.up, 180, Space.World);
	
			// The turn swings the eye around the parent's pivot; this shift puts the eye back.
			pBefore -= transform.GetChild(0).position;
			transform.position += pBefore;
		}
		
	}
}
