/*
 * Drives the game from standard input. It sets up the host and starts a scene, then reads one line
 * at a time, splits it into words and hands them to Command. Command turns each known command into
 * Host input calls and, for most commands, one or two frames. A line that matches no command form
 * prints the usage text. Screen builds a text snapshot from the scene name, the recorded OnGUI
 * draws and the objects, and Show prints it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Plays the engine player's part: builds the scenes, runs frames, turns typed commands into
/// input and prints the screen. `dotnet run --project example [-- SCENE]`.
/// </summary>
public static class Program
{
	const string Usage = "commands: wait S | tap X Y | press X Y | release | tilt X Y | key escape | pause | resume | show | quit";

	public static int Main(string[] args)
	{
		// Scenes must be registered before Host.Start looks one up by name; the first argument
		// picks the start scene, otherwise the logo scene runs first.
		Host.Reset(1);
		Host.SetPrefsFile("playerprefs.txt");
		Scenes.Register();
		Host.Start(args.Length > 0 ? args[0] : "DorsaVioLogo");
		string line;
		// QuitRequested is tested before each read, so a quit raised by the game ends the loop
		// without waiting for another line; ReadLine returning null at end of input also ends it.
		while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
		{
			// Runs of spaces or tabs count as one separator, so a blank line yields no words and
			// is skipped.
			string[] word = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			if (word.Length == 0) continue;
			if (word[0] == "quit") break;
			if (!Command(word)) Console.WriteLine(Usage);
		}
		return 0;
	}

	static bool Command(string[] word)
	{
		float a = 0, b = 0;
		// one and two check the word count and parse the numbers together. For example, "tap 10 x"
		// or "wait" alone leaves both false, matches no guarded case and returns false, which
		// prints the usage.
		bool one = word.Length == 2 && Number(word[1], out a);
		bool two = word.Length == 3 && Number(word[1], out a) && Number(word[2], out b);
		switch (word[0])
		{
			case "wait" when one:
				Host.Run(a);
				return true;
			case "tap" when two:
				// the frame with the button down, then the frame with it up
				Host.Tap(a, b);
				Host.RunFrame();
				Host.RunFrame();
				return true;
			case "press" when two:
				// Only one frame runs here, so the button stays down until a later release.
				Host.Press(a, b);
				Host.RunFrame();
				return true;
			case "release" when word.Length == 1:
				Host.Release();
				Host.RunFrame();
				return true;
			case "tilt" when two:
				// tilt, pause and resume run no frame; their effect shows in the next frame that
				// another command runs.
				Host.Tilt(a, b);
				return true;
			case "key" when word.Length == 2 && word[1] == "escape":
				Host.PressKey(KeyCode.Escape);
				Host.RunFrame();
				return true;
			case "pause" when word.Length == 1:
				Host.ApplicationPause(true);
				return true;
			case "resume" when word.Length == 1:
				Host.ApplicationPause(false);
				return true;
			case "show" when word.Length == 1:
				Show();
				return true;
		}
		return false;
	}

	static bool Number(string s, out float value)
	{
		// The invariant culture makes "0.5" parse the same under any system locale; Float allows a
		// sign, a decimal point and an exponent.
		return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
	}

	/// <summary>The scene and time, what the last OnGUI pass drew, the screen texts and images,
	/// the floating texts, the shown sprites and every active object with a collider.</summary>
	public static void Show()
	{
		Console.WriteLine(Screen());
	}

	public static string Screen()
	{
		var lines = new System.Collections.Generic.List<string>();
		lines.Add(string.Format(CultureInfo.InvariantCulture, "== {0} at {1:0.00} s", Host.SceneName, Time.time));
		lines.AddRange(Host.Drawn.Select(d => "gui: " + d));
		// Inactive objects are left out of every section below; the order is header, GUI draws,
		// then texts and images per object, then sprites, then collider objects.
		GameObject[] active = Host.Objects.Where(go => go.active).ToArray();
		foreach (GameObject go in active)
		{
			GUIText text = go.GetComponent<GUIText>();
			if (text != null && text.enabled) lines.Add("text: \"" + text.text + "\" at " + text.GetScreenRect());
			GUITexture image = go.GetComponent<GUITexture>();
			if (image != null && image.enabled) lines.Add("image: " + go.name + " at " + image.GetScreenRect());
			TextMesh mesh = go.GetComponent<TextMesh>();
			if (mesh != null) lines.Add("mesh: \"" + mesh.text + "\" at " + go.transform.position);
		}
		// A sprite is listed only if its client is active and both its size and its client's x-y
		// scale are non-zero. Its lower-left UV is turned back into sheet pixels, so UV (0.25,
		// 0.75) on a 2048 x 1024 sheet prints (512, 256).
		foreach (LinkedSpriteManager manager in active.Select(go => go.GetComponent<LinkedSpriteManager>()).Where(m => m != null))
			foreach (Sprite sprite in manager.sprites)
				if (sprite.client.active && sprite.width * sprite.height != 0
					&& sprite.client.transform.localScale.x * sprite.client.transform.localScale.y != 0)
					lines.Add("sprite: " + sprite.client.name + " " + sprite.width + " x " + sprite.height
						+ ", uv " + manager.UVCoordToPixelCoord(sprite.lowerLeftUV));
		foreach (GameObject go in active)
			if (go.GetComponent<Collider>() != null) lines.Add("object: " + go.name + " at " + go.transform.position);
		return string.Join(Environment.NewLine, lines);
	}
}
