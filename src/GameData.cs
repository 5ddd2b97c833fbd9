/*
 * Reads and writes the player's saved progress and settings through PlayerPrefs, with one key per
 * value and, for unlocks, one key per car or scene name. Flags are stored as 1 or 0 and read as
 * true only when exactly 1. Missing keys give the defaults: no cash, no car selected, nothing
 * unlocked, sound and music on at full volume, and Tilt controls.
 */
using UnityEngine;

public static class GameData {

    public static int GetCash() {
        return PlayerPrefs.GetInt("Cash", 0);
    }

    public static void SetCash(int cash) {
        // Cash is overwritten, not added to, so callers pass the new total.
        PlayerPrefs.SetInt("Cash", cash);
    }

    public static string GetCharacterSelected() {
        return PlayerPrefs.GetString("CharacterSelected", "");
    }

    public static void SetCharacterSelected(string carName) {
        PlayerPrefs.SetString("CharacterSelected", carName);
    }

    public static bool GetCarUnloked(string carName) {
        return PlayerPrefs.GetInt("CarUnlocked_" + carName, 0) == 1;
    }

    public static void SetCarUnloked(string carName) {
        // No call clears an unlock once it is set.
        PlayerPrefs.SetInt("CarUnlocked_" + carName, 1);
    }

    public static bool GetLocationUnloked(string sceneName) {
        return PlayerPrefs.GetInt("LocationUnlocked_" + sceneName, 0) == 1;
    }

    public static void SetLocationUnloked(string sceneName) {
        PlayerPrefs.SetInt("LocationUnlocked_" + sceneName, 1);
    }

    public static bool GetSound() {
        return PlayerPrefs.GetInt("Sound", 1) == 1;
    }

    public static void SetSound(bool enabled) {
        PlayerPrefs.SetInt("Sound", enabled ? 1 : 0);
    }

    public static float GetSoundVolume() {
        return PlayerPrefs.GetFloat("SoundVolume", 1f);
    }

    public static void SetSoundVolume(float volume) {
        PlayerPrefs.SetFloat("SoundVolume", volume);
    }

    public static bool GetMusic() {
        return PlayerPrefs.GetInt("Music", 1) == 1;
    }

    public static void SetMusic(bool enabled) {
        PlayerPrefs.SetInt("Music", enabled ? 1 : 0);
    }

    public static float GetMusicVolume() {
        return PlayerPrefs.GetFloat("MusicVolume", 1f);
    }

    public static void SetMusicVolume(float volume) {
        PlayerPrefs.SetFloat("MusicVolume", volume);
    }

    public static CarControl.ControlType GetControlType() {
        // The enum is stored as its int value and cast back without a check.
        return (CarControl.ControlType)PlayerPrefs.GetInt("ControlType", (int)CarControl.ControlType.Tilt);
    }

    public static void SetControlType(CarControl.ControlType controlType) {
        PlayerPrefs.SetInt("ControlType", (int)controlType);
    }

    public static void SetShowRateUsDialog(bool show) {
        PlayerPrefs.SetInt("ShowRateUsDialog", show ? 1 : 0);
    }
}
