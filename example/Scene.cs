using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds a screen as its scene would, the part that Unity does from the scene file: a fresh start, a GameHandler, a
/// 1280x800 screen, and the screen on a game object with every serialized field filled with its own object.
/// </summary>
public static class Scene {

	/// <summary>
	/// Each "Key=Value" in prefs is saved as a PlayerPrefs int before the screen is added. The GUITextures take spots
	/// of 0.2 x 0.125 of the viewport in field order, leaving out the band from 0.25 to 0.625 where the entry
	/// animations put the buttons.
	/// </summary>
	public static MonoBehaviour Load(string screen, params string[] prefs) {
		Engine.Restart();
		Screen.width = 1280;
		Screen.height = 800;
		new GameObject("GameHandler").AddComponent<GameHandler>();
		foreach (var pref in prefs) {
			var pair = pref.Split('=');
			PlayerPrefs.SetInt(pair[0], int.Parse(pair[1]));
		}

		var type = typeof(LevelComplete).Assembly.GetType(screen, true);
		var holder = new GameObject(screen);
		holder.SetActive(false);
		var behaviour = (MonoBehaviour)holder.AddComponent(type);
		int spot = 0;
		foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
			if (!field.IsPublic && !field.IsDefined(typeof(SerializeField)) || !typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType)) continue;
			var part = new GameObject(field.Name);
			field.SetValue(behaviour, field.FieldType == typeof(GameObject) ? part : field.FieldType == typeof(Transform) ? part.transform : part.AddComponent(field.FieldType));
			if (field.FieldType == typeof(GUITexture)) {
				int row = spot / 5 < 2 ? spot / 5 : spot / 5 + 3;
				part.transform.position = new Vector3(spot % 5 * 0.2f, row * 0.125f, 0);
				spot++;
			}
		}
		// The coin label waits hidden until the screen switches it on.
		((GUIText)type.GetField("playerMoney", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(behaviour)).gameObject.SetActive(false);
		holder.SetActive(true);
		return behaviour;
	}

	/// <summary>A tap at the centre of the button, for one frame.</summary>
	public static void Tap(GUITexture button) {
		var rect = button.GetScreenRect();
		Engine.Tap(new Vector3(rect.x + rect.width / 2, rect.y + rect.height / 2, 0));
	}
}
