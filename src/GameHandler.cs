using UnityEngine;

/// <summary>
/// Carries the name of the scene that the Loading scene goes on to; the end-of-level screens set it when they load
/// Loading.
/// </summary>
public class GameHandler : MonoBehaviour {

	public string loadLevelName;

	private static GameHandler _instance = null;

	/// <summary>
	/// Lazily found in the scene on first access and cached.
	/// </summary>
	public static GameHandler Instance
	{
		get {
			if (_instance == null) {
				_instance = FindObjectOfType(typeof(GameHandler)) as GameHandler;
			}
			return _instance;
		}
	}
}
