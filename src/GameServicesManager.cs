/*
 * Static front for signing in and out and for opening the leaderboard and achievements screens;
 * SignIn ignores whether authentication succeeded.
 */
using UnityEngine;
using GooglePlayGames;

public static class GameServicesManager {

    public static void SignIn() {
        Social.localUser.Authenticate((bool success) => { });
    }

    public static void SignOut() {
        PlayGamesPlatform.Instance.SignOut();
    }

    public static void ShowLeaderboardUI() {
        Social.ShowLeaderboardUI();
    }

    public static void ShowAchievementsUI() {
        Social.ShowAchievementsUI();
    }
}
