/*
 * Keeps the VR view still while the headset moves: "r" toggles a rotation lock and "p" a position
 * lock, both applied by moving and rotating this parent so its first child, the tracked camera,
 * holds a pose recorded earlier. Key presses record that pose, and the branches at the end of
 * Update correct the parent each frame. Releasing "r" sets the parent back to a flat yaw of 0 or
 * 180 degrees and shifts it by the headset's local movement during the lock.
 */
using UnityEngine;
using System.Diagnostics;

public class ToggleTracking : MonoBehaviour {
	
	private bool disableRotTrack;
	private bool disablePosTrack;
	private bool flipped;
	private Transform mainCamTrans;
	private Transform parentOriginal;
	private Transform parentBeforeRot;
	private Quaternion lastQuat;
	private Vector3 lastChildPos;
	private Vector3 lastChildPosForRot;
	private Vector3 lastParentPosForRot;
	private Vector3 mainCamTransPrevPosition;
	private Vector3 headsetMotion;
	private Quaternion lastChildRot;

	// Use this for initialization
	void Start () {
		disablePosTrack = false;
		disableRotTrack = false;
		mainCamTrans = transform.GetChild(0);
		lastQuat = mainCamTrans.rotation;
		parentOriginal = transform;
		
	}
	
	// Update is called once per frame
	void Update () {
		//disable rotation tracking either toggled freeze or toggle dynamics for object
		if (Input.GetKeyDown("r")) {
			disableRotTrack = !disableRotTrack;
			if(disableRotTrack){
				lastChildRot = transform.GetChild(0).rotation;
				lastChildPosForRot = transform.GetChild(0).position;
				lastParentPosForRot = transform.position;
				parentBeforeRot = transform;
				mainCamTransPrevPosition = mainCamTrans.localPosition;
				//check if parent rotation was entirely flipped by 180 degrees
				if (transform.eulerAngles.y == 180) {
					flipped = true;
					UnityEngine.Debug.Log("SWAG");
				}
				else {
					flipped = false;
				}
			}
			else {
				mainCamTrans = transform.GetChild(0);
				// The child's local movement since the lock began; with the parent turned 180
				// degrees, local x and z point the opposite way in world space, so they are
				// negated.
				headsetMotion = mainCamTrans.localPosition - mainCamTransPrevPosition;
				if (flipped) {
					headsetMotion.x = -headsetMotion.x;
					headsetMotion.z = -headsetMotion.z;
					transform.rotation = Quaternion.Euler(0, 180, 0);
				}
				else {
					transform.rotation = Quaternion.Euler(0, 0, 0);
				}
				
				transform.position += (lastChildPosForRot - mainCamTrans.position) + headsetMotion;
			}
		}
		
		//disable position tracking either toggled freeze or toggle dynamics for object
		if (Input.GetKeyDown("p")) {
			disablePosTrack = !disablePosTrack;
		}
		if (disablePosTrack == true && disableRotTrack == true) {
			mainCamTrans = transform.GetChild(0);
			// Since the child's world rotation is the parent's times its local one, this product
			// makes the child's world rotation equal lastChildRot again.
			transform.rotation = lastChildRot * Quaternion.Inverse(mainCamTrans.rotation) * parentBeforeRot.rotation;
			transform.position += (lastChildPosForRot - mainCamTrans.position);
		}
		else if (disableRotTrack == true) {
			mainCamTrans = transform.GetChild(0);
			headsetMotion = mainCamTrans.localPosition - mainCamTransPrevPosition;
			if (flipped) {
				headsetMotion.x = -headsetMotion.x;
				headsetMotion.z = -headsetMotion.z;
			}

			transform.rotation = lastChildRot * Quaternion.Inverse(mainCamTrans.rotation) * transform.rotation;
			transform.position += (lastChildPosForRot - mainCamTrans.position) + headsetMotion;
			UnityEngine.Debug.Log(headsetMotion);
		}
		else if (disablePosTrack == true) {
			mainCamTrans = transform.GetChild(0);
			// Shifts the parent so the child returns to the world position it had in the last
			// unlocked frame.
			transform.position += -mainCamTrans.position + lastChildPos;
		}
		else if (disablePosTrack != true) {
			lastChildPos = transform.GetChild(0).position;
		}
	}
	
	public static Quaternion QuaternionFromMatrix(Matrix4x4 m) {
        Quaternion q = new Quaternion();
        // Each component's size comes from the diagonal; Max(0, ...) keeps rounding error from
        // giving a negative square root, and the identity matrix gives w = 1, x = y = z = 0.
        q.w = Mathf.Sqrt( Mathf.Max( 0, 1 + m[0,0] + m[1,1] + m[2,2] ) ) / 2; 
        q.x = Mathf.Sqrt( Mathf.Max( 0, 1 + m[0,0] - m[1,1] - m[2,2] ) ) / 2; 
        q.y = Mathf.Sqrt( Mathf.Max( 0, 1 - m[0,0] + m[1,1] - m[2,2] ) ) / 2; 
        q.z = Mathf.Sqrt( Mathf.Max( 0, 1 - m[0,0] - m[1,1] + m[2,2] ) ) / 2; 
        // Signs come from the off-diagonal differences, as w is taken as non-negative.
        q.x *= Mathf.Sign( q.x * ( m[2,1] - m[1,2] ) );
        q.y *= Mathf.Sign( q.y * ( m[0,2] - m[2,0] ) );
        q.z *= Mathf.Sign( q.z * ( m[1,0] - m[0,1] ) );
        return q;
}
}
