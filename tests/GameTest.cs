using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its state in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset engine with the example's scenes registered, the
/// prefs in memory, Random seeded and the difficulty back at Easy.</summary>
public abstract class GameTest : IDisposable
{
	public void Dispose() { Assert.Empty(Host.Errors); }

	protected GameTest()
	{
		Host.Output = null;
		Host.Reset(7);
		Scenes.Register();
		DifficultyHandler.difficulty = "Easy";
	}

	protected static void Tap(float x, float y)
	{
		Host.Tap(x, y);
		Host.RunFrame();
		Host.RunFrame();
	}

	protected static GameControllerScript Controller
	{
		get { return GameObject.Find("GameController").GetComponent<GameControllerScript>(); }
	}

	/// <summary>The Level scene, run until the cork has flown in and its first blink is over;
	/// the cork then hovers below the lanes of the fireballs and drops and above the lava, where
	/// nothing random reaches it.</summary>
	protected static GameControllerScript PlayLevel()
	{
		Host.Start("Level");
		Host.Tilt(-0.3f, 0);
		Host.Run(2.2f);
		Controller.currentAvatar.transform.position = new Vector3(30, 4.5f, 0);
		return Controller;
	}

	/// <summary>Moves the object onto the cork, then runs one frame.</summary>
	protected static void MeetCork(GameObject go)
	{
		Vector3 cork = Controller.currentAvatar.transform.position;
		go.transform.position = new Vector3(cork.x, cork.y, go.transform.position.z);
		Host.RunFrame();
	}

	protected static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
	}

	protected static GameObject Find(string name)
	{
		return Host.Objects.FirstOrDefault(go => go.name == name && go.active);
	}

	protected static bool Logged(string line)
	{
		return Host.Log.Contains(line);
	}

	protected static bool Drawn(string start)
	{
		return Host.Drawn.Any(d => d.StartsWith(start, StringComparison.Ordinal));
	}
}
