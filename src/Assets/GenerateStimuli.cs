using UnityEngine;

public class GenerateStimuli : MonoBehaviour {

  public GameObject userCamera;
  public GameObject red;
  public GameObject blueOne;
  public GameObject blueTwo;

  private float c;

  private float diameter;
  private float diameter_one;
  private float diameter_two;

  private float timeSinceToggle;
  private bool bluesNeedToggle;

  private bool changeBallSize;

	// Use this for initialization
	void Start () {
    // Start scales are kept so resizing always works from the original sizes and never compounds.
    diameter = red.transform.localScale.x;
    diameter_one = blueOne.transform.localScale.x;
    diameter_two = blueTwo.transform.localScale.x;

    timeSinceToggle = 0.0f;
    bluesNeedToggle = false;
	}

	// Update is called once per frame
	void Update () {
    //keyboard shortcut pressed
		if (Input.GetKeyDown("s")) {

      Debug.Log("Trying to make red disappear!");
      red.GetComponent<Renderer>().enabled = !red.GetComponent<Renderer>().enabled;

      //don't immediately toggle blues, let them show up after a number amount of seconds to test consistency
      timeSinceToggle = 0.0f;
      // The blues toggle two seconds later; another press restarts the wait.
      bluesNeedToggle = true;

      // This is never reset, so after the first press the blues are resized every frame.
      changeBallSize = true;
    }

    //check to see if need to toggle blues after number of seconds
    if (bluesNeedToggle) {
      if(timeSinceToggle < 2.0f){
        timeSinceToggle += Time.deltaTime;
      }
      else{
        blueOne.GetComponent<Renderer>().enabled = !blueOne.GetComponent<Renderer>().enabled;
        blueTwo.GetComponent<Renderer>().enabled = !blueTwo.GetComponent<Renderer>().enabled;
        bluesNeedToggle = false;
      }
    }

    //see if need to resize balls after red switched off
    if(changeBallSize){
      float diff_camera_red = Vector3.Distance(userCamera.transform.position, red.transform.position);
      float diff_camera_blue_one = Vector3.Distance(userCamera.transform.position, blueOne.transform.position);
      float diff_camera_blue_two = Vector3.Distance(userCamera.transform.position, blueTwo.transform.position);
      c = diff_camera_red*diameter;
      float a = diff_camera_blue_one*diameter_one;
      float b = diff_camera_blue_two*diameter_two;

      // Example: red 2 away with diameter 1 gives c = 2; blueOne 4 away with diameter 1 gives a =
      // 4, so diam1 = 2.
      float diam1 = a/c*diameter_one;
      float diam2 = b/c*diameter_two;

      blueOne.transform.localScale = new Vector3(diam1, diam1, diam1);
      blueTwo.transform.localScale = new Vector3(diam2, diam2, diam2);
    }


	}
}
