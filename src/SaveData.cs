/*
 * Stores the high and last scores as PlayerPrefs integers under fixed keys; getters return 0 when
 * nothing is saved, and setters overwrite without comparing.
 */
using UnityEngine;

public static class SaveData {

    public static void SetHighScore(int newHighScore) {
        PlayerPrefs.SetInt("highscore", newHighScore);
    }

    public static int GetHighScore() {
        return PlayerPrefs.GetInt("highscore", 0);
    }

    public static void SetLastScore(int newLastScore) {
        PlayerPrefs.SetInt("lastscore", newLastScore);
    }

    public static int GetLastScore() {
        return PlayerPrefs.GetInt("lastscore", 0);
    }

}
