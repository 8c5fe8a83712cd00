/*
 * Holds the game difficulty as a private enum and exposes it as the strings Easy, Medium and Hard.
 * Setting an unknown string selects easy. RaiseDifficulty cycles easy, medium, hard and back to
 * easy, saving the new name to PlayerPrefs each time.
 */
using UnityEngine;

public static class DifficultyHandler {
	public static string difficulty {
		get {
			switch (_difficulty) {
				case( Difficulty.easy ):
					return "Easy";
				case( Difficulty.medium ):
					return "Medium";
				case( Difficulty.hard ):
					return "Hard";
				default:
					return string.Empty;
			}
		}
		set {
			switch (value) {
				case( "Easy" ):
					_difficulty = Difficulty.easy;
					break;
				case( "Medium" ):
					_difficulty = Difficulty.medium;
					break;
				case( "Hard" ):
					_difficulty = Difficulty.hard;
					break;
				default:
					// Any unrecognised string, including null, falls back to easy.
					_difficulty = Difficulty.easy;
					break;
			}
		}
	}
	
	/// <summary>
	/// Starts as easy, the enum's first member, until it is set.
	/// </summary>
	private static Difficulty _difficulty;
	enum Difficulty {easy, medium, hard};
	
	public static void RaiseDifficulty () {
		switch (_difficulty) {
			case Difficulty.easy:
				_difficulty = Difficulty.medium;
				PlayerPrefs.SetString("VkillerDifficulty", "Medium");
				break;
			case Difficulty.medium:
				_difficulty = Difficulty.hard;
				PlayerPrefs.SetString("VkillerDifficulty", "Hard");
				break;
			case Difficulty.hard:
				_difficulty = Difficulty.easy;
				PlayerPrefs.SetString("VkillerDifficulty", "Easy");
				break;
		}
	}
}
