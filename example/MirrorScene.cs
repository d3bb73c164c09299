// Does Unity's part for the five scripts: builds the scene that they were written for, and runs its frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each Frame call feeds in time, keys and headset pose, then runs Start on the first call only and
/// Update on every call, in the order the scripts were added: CameraFlipper, CameraReset,
/// ToggleTracking, VRMirror, GenerateStimuli.
/// </summary>
public class MirrorScene {
	public readonly GameObject head, cameraRig, mirrorCamera, red, blueOne, blueTwo;
	readonly List<MonoBehaviour> scripts = new List<MonoBehaviour>();
	bool started;

	public MirrorScene() {
		cameraRig = new GameObject("CameraRig");
		head = new GameObject("Head");
		// As the rig's child, the head turns the headset's local pose into a world pose that
		// follows whatever the scripts do to the rig.
		head.transform.parent = cameraRig.transform;
		head.transform.localPosition = new Vector3(0, 1.6f, 0);
		Add<CameraFlipper>(cameraRig);
		Add<CameraReset>(cameraRig);
		Add<ToggleTracking>(cameraRig);

		GameObject mirror = new GameObject("Mirror");
		mirror.transform.position = new Vector3(0, 0, 2);
		mirrorCamera = new GameObject("MirrorCamera");
		VRMirror vrMirror = Add<VRMirror>(mirrorCamera);
		vrMirror.mirror = mirror;
		vrMirror.userCamera = head;

		//one diameter, at eye height, 1, 2 and 3 m from the eye
		red = Ball("Red", new Vector3(0, 1.6f, 1), true);
		// sqrt(1.2² + 1.6²) = 2 m from the eye at (0, 1.6, 0); for BlueTwo, sqrt(1.8² + 2.4²) = 3
		// m.
		blueOne = Ball("BlueOne", new Vector3(-1.2f, 1.6f, 1.6f), false);
		blueTwo = Ball("BlueTwo", new Vector3(1.8f, 1.6f, 2.4f), false);
		GenerateStimuli stimuli = Add<GenerateStimuli>(new GameObject("Stimuli"));
		stimuli.userCamera = head;
		stimuli.red = red;
		stimuli.blueOne = blueOne;
		stimuli.blueTwo = blueTwo;
	}

	/// <summary>
	/// Frame calls only scripts added here, not components added straight with AddComponent.
	/// </summary>
	T Add<T>(GameObject gameObject) where T : MonoBehaviour, new() {
		T script = gameObject.AddComponent<T>();
		scripts.Add(script);
		return script;
	}

	static GameObject Ball(string name, Vector3 position, bool shown) {
		GameObject ball = new GameObject(name);
		ball.transform.position = position;
		ball.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
		ball.AddComponent<Renderer>().enabled = shown;
		return ball;
	}

	//a frame: its seconds, the keys that went down in it, and the headset's pose in the rig
	public void Frame(float seconds, Vector3 headPosition, Vector3 headAngles, params string[] keys) {
		// Keys count only in the frame that names them, because the next Frame replaces the set.
		Time.deltaTime = seconds;
		Input.keysDown = new HashSet<string>(keys);
		// This is written before any script runs, and it replaces whatever a script did to the
		// head's local pose in the last frame.
		head.transform.localPosition = headPosition;
		head.transform.localRotation = Quaternion.Euler(headAngles.x, headAngles.y, headAngles.z);
		if (!started) {
			scripts.ForEach(script => Call(script, "Start"));
			started = true;
		}
		scripts.ForEach(script => Call(script, "Update"));
	}

	//Unity calls these private methods by name
	static void Call(MonoBehaviour script, string method) {
		// Each added script needs a non-public instance method of this name with no parameters, or
		// this throws.
		script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);
	}

	public static void Main() {
		MirrorScene scene = new MirrorScene();
		string line;
		while ((line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float[] numbers = new float[7];
			// The decimal point is '.' in any culture, so "0.1 0 1.6 0 0 90 0 f" is 0.1 s, the
			// head at (0, 1.6, 0) turned 90° about y, and key f. A bad line leaves the scene
			// untouched.
			if (words.Length < 7 || !Enumerable.Range(0, 7).All(i => float.TryParse(words[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]))) {
				Console.WriteLine("a frame is a line: seconds x y z rx ry rz [keys...]");
				continue;
			}
			scene.Frame(numbers[0], new Vector3(numbers[1], numbers[2], numbers[3]), new Vector3(numbers[4], numbers[5], numbers[6]), words[7..]);
			foreach (GameObject moved in new[] { scene.head, scene.cameraRig, scene.mirrorCamera })
				Console.WriteLine($"{moved.name} position {moved.transform.position} eulerAngles {moved.transform.eulerAngles}");
			foreach (GameObject ball in new[] { scene.red, scene.blueOne, scene.blueTwo })
				Console.WriteLine($"{ball.name} {(ball.GetComponent<Renderer>().enabled ? "shown" : "hidden")} localScale {ball.transform.localScale}");
		}
	}
}
