// Stands in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi): no sign-in service here; sign-in answers signed in at the next frame, and each call is logged and kept in calls.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static PlayGamesPlatform Instance { get; private set; }
        // Every call with its id and value, in order.
        public readonly List<string> calls = new List<string>();
        bool signedIn;

        // Starts a new session and makes it Social's active platform.
        public static void Activate() => Social.Active = Instance = new PlayGamesPlatform();

        public ILocalUser localUser => this;

        public void Authenticate(Action<bool> callback)
        {
            Log("Authenticate");
            Engine.later.Add(() =>
            {
                signedIn = true;
                Log("signed in");
                callback(true);
            });
        }

        public void ReportScore(long score, string board, Action<bool> callback) => Report("ReportScore " + board + " " + score, callback);

        public void ReportProgress(string achievementID, double progress, Action<bool> callback) => Report("ReportProgress " + achievementID + " " + progress, callback);

        public void ShowAchievementsUI() => Log("ShowAchievementsUI");

        public void ShowLeaderboardUI(string leaderboardId) => Log("ShowLeaderboardUI " + leaderboardId);

        // Only a signed-in player's reports are taken.
        void Report(string call, Action<bool> callback)
        {
            Log(signedIn ? call : call + " refused: not signed in");
            callback(signedIn);
        }

        void Log(string call)
        {
            calls.Add(call);
            Debug.Log("Play Games: " + call);
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    // The game's scripts import this namespace and call nothing in it.
    public class PlayGamesClientConfiguration { }
}
