// Stand-in for the Android plug-in's Google sign-in and leaderboards (SA.Android.GMS): it signs in
// one local player and keeps the scores submitted while the program runs.
using System;
using System.Collections.Generic;

namespace SA.Android.GMS.Auth
{
    public class AN_GoogleSignInAccount
    {
        public string DisplayName { get; internal set; }
    }

    public static class AN_GoogleSignIn
    {
        static AN_GoogleSignInAccount s_Account;

        public static AN_GoogleSignInAccount GetLastSignedInAccount()
        {
            return s_Account;
        }

        public static void SignIn(Action<AN_GoogleSignInAccount> callback)
        {
            // Always succeeds here, with a fixed name; real Google sign-in can fail or be
            // cancelled.
            if (s_Account == null) s_Account = new AN_GoogleSignInAccount { DisplayName = "Player" };
            Console.WriteLine("[signin] " + s_Account.DisplayName);
            callback(s_Account);
        }
    }
}

namespace SA.Android.GMS.Games
{
    public static class AN_Leaderboards
    {
        static Dictionary<string, List<long>> s_Scores = new Dictionary<string, List<long>>();

        public static void SubmitScore(string leaderboardId, long score)
        {
            if (!s_Scores.ContainsKey(leaderboardId)) s_Scores[leaderboardId] = new List<long>();
            // Keeps every submission; Google Play keeps only each player's best.
            s_Scores[leaderboardId].Add(score);
        }

        public static void ShowLeaderboard(string leaderboardId)
        {
            List<long> scores = s_Scores.ContainsKey(leaderboardId) ? new List<long>(s_Scores[leaderboardId]) : new List<long>();
            scores.Sort((a, b) => b.CompareTo(a));
            Console.WriteLine("[leaderboard] " + leaderboardId + ": " + (scores.Count == 0 ? "no scores" : string.Join(", ", scores)));
        }
    }
}
