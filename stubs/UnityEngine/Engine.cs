// A stand-in for Unity's UnityEngine, not Unity's code: the objects, input, time and log that the scripts
// and the example call. No renderer: a Renderer only keeps whether it is enabled.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

// the scripts turn in the world only
public enum Space { World }

public class Component {
	public GameObject gameObject { get; internal set; }
	public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component { }

public class Renderer : Component {
	public bool enabled { get; set; } = true;
}

public class GameObject {
	public string name;
	public Transform transform { get; }
	readonly List<Component> components = new List<Component>();

	public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); }

	public T AddComponent<T>() where T : Component, new() {
		T component = new T { gameObject = this };
		components.Add(component);
		return component;
	}

	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
}

// The pose in the parent's space; scale is not carried down to children.
public class Transform : Component {
	Transform parentTransform;
	readonly List<Transform> children = new List<Transform>();
	public Vector3 localPosition;
	public Quaternion localRotation = new Quaternion(0, 0, 0, 1);
	public Vector3 localScale = new Vector3(1, 1, 1);

	// keeps the local pose
	public Transform parent {
		get => parentTransform;
		// Unity's parent setter instead keeps the world pose and changes the local one.
		set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
	}

	public Transform GetChild(int index) => children[index];

	public Vector3 position {
		// Unity applies the parent's scale here too.
		get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
		set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
	}

	public Quaternion rotation {
		get => parent == null ? localRotation : parent.rotation * localRotation;
		set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
	}

	public Vector3 eulerAngles => rotation.eulerAngles;
	public Vector3 up => rotation * Vector3.up;

	public void Rotate(Vector3 axis, float angle, Space relativeTo) {
		rotation = Quaternion.AngleAxis(angle, axis) * rotation;
	}
}

public static class Input {
	// the host names the keys that went down in this frame
	public static HashSet<string> keysDown = new HashSet<string>();

	public static bool GetKeyDown(string name) => keysDown.Contains(name);
}

public static class Time {
	// the host sets it each frame
	public static float deltaTime;
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
}
