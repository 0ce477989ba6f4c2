using UnityEngine;

/// <summary>
/// The Loading scene's page; intoGame tells it that the player goes on into a level.
/// </summary>
public class LoadingPage : MonoBehaviour {

	public static bool intoGame;
}
