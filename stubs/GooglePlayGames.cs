// Stand-in for Google Play Games (GooglePlayGames, GooglePlayGames.BasicApi) and Unity's Social API
// (UnityEngine.Social, UnityEngine.SocialPlatforms): a local sign-in service that signs the player in
// at once and keeps the best score of each leaderboard for the run. No Google service is reached.
using System;
using System.Collections.Generic;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter { }

namespace UnityEngine
{
    public static class Social
    {
        public static ISocialPlatform Active;
        public static ILocalUser localUser => Active.localUser;
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public class Builder
        {
            public Builder EnableSavedGames() => this;
            public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
        }
    }
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        static PlayGamesPlatform instance;
        static readonly Dictionary<string, long> boards = new Dictionary<string, long>();
        public static bool DebugLogEnabled;
        bool signedIn;

        public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

        // A NEW SESSION, NOT YET SIGNED IN
        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { instance = new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser => this;
        public bool authenticated => signedIn;
        public bool IsAuthenticated() => signedIn;

        /// <summary>
        /// Signs in at once and always reports success, unlike Google Play Games, where sign-in
        /// goes through Play services and can fail.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            signedIn = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            // Keeps each board's best score only in memory, even across InitializeInstance, while
            // the real platform posts it to Google's leaderboards.
            if (!boards.TryGetValue(board, out long best) || score > best) boards[board] = score;
            callback(true);
        }

        public void ShowLeaderboardUI(string board)
        {
            if (!signedIn) Debug.Log("leaderboards need a signed-in player");
            else Debug.Log("leaderboard " + board + ": " + (boards.TryGetValue(board, out long best) ? best.ToString() : "no score"));
        }
    }
}
