// Stand-in for iTween, the Unity tween asset that no registry serves: MoveTo and ScaleTo put the object straight at
// the position or scale that they name; FadeTo has no renderer here and changes nothing. Not iTween's code.
using System.Collections;
using UnityEngine;

public class iTween {

	public enum EaseType { linear, easeOutBack }

	/// <summary>Name/value pairs into a Hashtable.</summary>
	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	public static void FadeTo(GameObject target, Hashtable args) { }

	public static void MoveTo(GameObject target, Hashtable args) {
		var position = args.Contains("position") ? (Vector3)args["position"] : target.transform.position;
		if (args.Contains("x")) position.x = (float)args["x"];
		if (args.Contains("y")) position.y = (float)args["y"];
		target.transform.position = position;
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		if (args.Contains("scale")) target.transform.localScale = (Vector3)args["scale"];
	}
}
