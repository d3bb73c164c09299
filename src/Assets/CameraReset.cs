using UnityEngine;

//resets rotation and position of camera in vr to default position. Default position is (0,0,0) and straight ahead towards z axis.
public class CameraReset : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown("tab")) {
			transform.rotation = Quaternion.Euler(0, 0, 0);
			transform.position = new Vector3(0, 0, 0);
			// With the parent at the origin, negating the child's position puts the eye at the
			// origin.
			transform.position = -transform.GetChild(0).position;
		}
	}
}
