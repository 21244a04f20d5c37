// Stand-in for the Google Play Games plug-in (GooglePlayServicesBinding): sign-in, leaderboards and
// achievements kept in memory for this run. Each call prints what it did.
using System.Collections.Generic;
using UnityEngine;

public static class GooglePlayServicesBinding
{
    static bool signedIn;
    static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
    static readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();

    public static bool isGooglePlayInstalled()
    {
        Debug.Log("Google Play: installed");
        // Always true in this stub, unlike the plug-in, which checks the device.
        return true;
    }

    public static void signIn()
    {
        signedIn = true;
        Debug.Log("Google Play: signed in");
    }

    public static void signOut()
    {
        signedIn = false;
        Debug.Log("Google Play: signed out");
    }

    public static string getPlayerName()
    {
        return signedIn ? "Player" : string.Empty;
    }

    public static string getGameDescription()
    {
        return "An arcade game of bouncing on creatures";
    }

    public static void submitScore(string leaderboardId, long score)
    {
        long best;
        if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
            bestScores[leaderboardId] = score;
        Debug.Log("Google Play: score " + score + " submitted to " + leaderboardId);
    }

    public static void displayAllLeaderborads()
    {
        Debug.Log("Google Play: leaderboards" + (bestScores.Count == 0 ? " (no scores)" : ""));
        foreach (var board in bestScores)
            Debug.Log("  " + board.Key + ": " + board.Value);
    }

    public static void getLeaderboardData(string leaderboardId, int scope, int timeScope, int maxResults)
    {
        // scope, timeScope and maxResults are ignored here, unlike the plug-in, which uses them to
        // fetch scores.
        long best;
        Debug.Log("Google Play: " + leaderboardId + (bestScores.TryGetValue(leaderboardId, out best) ? " best " + best : " has no scores"));
    }

    public static void requestLeaderboardNameForId(string leaderboardId)
    {
        Debug.Log("Google Play: leaderboard " + leaderboardId);
    }

    public static void displayAllAchievements()
    {
        Debug.Log("Google Play: achievements" + (achievementSteps.Count == 0 ? " (none)" : ""));
        foreach (var a in achievementSteps)
            Debug.Log("  " + a.Key + ": " + a.Value);
    }

    public static void unlockAchievement(string achievementId)
    {
        achievementSteps[achievementId] = int.MaxValue;
        Debug.Log("Google Play: achievement " + achievementId + " unlocked");
    }

    public static void incrementAchievement(string achievementId, int numSteps)
    {
        int steps;
        achievementSteps.TryGetValue(achievementId, out steps);
        achievementSteps[achievementId] = steps == int.MaxValue ? steps : steps + numSteps;
        Debug.Log("Google Play: achievement " + achievementId + " incremented by " + numSteps);
    }

    public static void requestAchievementNameForId(string achievementId)
    {
        Debug.Log("Google Play: achievement " + achievementId);
    }
}
