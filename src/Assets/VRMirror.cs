using UnityEngine;

// This script generates a mirror-like experience in VR.
// It does this by rendering a scene with a set z coordinate again
// at a specified point in the z-direction. When in mirrorMode,
// the scene it renders is a reflection of the user through that set z plane.
// When in frictionless mode, the scene follows the user without reflection.
public class VRMirror : MonoBehaviour {

  //Needs to point to the mirror game object
  public GameObject mirror;

  //Needs to point to user game object
  public GameObject userCamera;

  //boolean to determine if in mirror or frictionless reality mode
  //true if the system is in mirror reality mode
  private bool isMirrorMode;

  // Use this for initialization
  void Start () {

    Vector3 mirrorDepth = mirror.transform.position;

    //Set default mode to mirror mode
    isMirrorMode = true;

  }

	// Update is called once per frame
	void Update () {

    //Toggle between reality modes on keyboard toggle
    if (Input.GetKeyDown("m")) {
      isMirrorMode = !isMirrorMode;
    }

    // Read every frame so moving the mirror takes effect at once.
    float mirrorDepth = mirror.transform.position.z;

    //Track user position and rotation
    Vector3 userPos = userCamera.transform.position;
    Quaternion userCamRot = userCamera.transform.rotation;
    if (isMirrorMode) {

      //move vr_mirror x and y to state of vr_user's x and y
      //flip vr_mirror z state across the mirror plane
      float vRMirrorZLoc = mirrorDepth - userPos.z;
      // Reflects z across the plane: mirror at 5 and user at 2 gives 8.
      transform.position = new Vector3(userPos.x, userPos.y, mirrorDepth+vRMirrorZLoc);

      float userMirrorAngle;
      Vector3 userMirrorAxis;
      float turn = 180;
      userCamRot.ToAngleAxis(out userMirrorAngle, out userMirrorAxis);
      // Negating the axis z and the angle mirrors the rotation across the z plane; the 180 turn
      // about up faces the copy back toward the user.
      userMirrorAxis.z *=-1;
      transform.rotation = Quaternion.AngleAxis(userMirrorAngle*-1, userMirrorAxis) * Quaternion.AngleAxis(turn, Vector3.up);

    }

    else {
      // Follow mode adds twice the mirror depth to z with no reflection: mirror at 5 and user at 2
      // gives 12.
      transform.position = new Vector3(userPos.x, userPos.y, userPos.z+2*mirrorDepth);
      transform.rotation = userCamRot;
    }

	}
}
