using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Enters a screen on the scene set-up that the example uses, and keeps what the screens and stand-ins log.
/// </summary>
public abstract class ScreenTest {
	protected readonly StringWriter log = new StringWriter();

	protected ScreenTest() { Console.SetOut(log); }

	/// <summary>Loads the screen and runs its first frame, which starts it.</summary>
	protected static T Enter<T>(params string[] prefs) where T : MonoBehaviour {
		var screen = (T)Scene.Load(typeof(T).Name, prefs);
		Engine.Frame();
		return screen;
	}

	protected static T Field<T>(object screen, string name) {
		return (T)screen.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(screen);
	}

	protected static void Call(object screen, string method) { screen.GetType().GetMethod(method).Invoke(screen, null); }

	/// <summary>The service calls that the action makes: the stand-ins' lines, which read as calls.</summary>
	protected string[] Asked(Action action) {
		log.GetStringBuilder().Clear();
		action();
		return log.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).Where(l => l.Contains('(')).ToArray();
	}

	/// <summary>The scene is loaded 0.3 s after the button, once its animation has played.</summary>
	protected static void AssertLoadsLoadingAfterTheButton(string goesOn) {
		Engine.Run(0.25f);
		Assert.Null(Application.loadedLevelName);
		Engine.Run(0.1f);
		Assert.Equal("Loading", Application.loadedLevelName);
		Assert.Equal(goesOn, GameHandler.Instance.loadLevelName);
	}
}
