/*
 * Connects the game to Google Play Games and sends the stored best score to a leaderboard. Awake
 * activates the platform and logs whether the user is signed in. Start saves this object in
 * Instance and calls LogIn, which builds a configuration with saved games enabled, activates the
 * platform again and, only while GameValues.islogin is 0, asks the user to sign in. The score and
 * leaderboard methods do nothing unless the user is signed in.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;
using GooglePlayGames.BasicApi;

public class ScoreBoard : MonoBehaviour 
{
    /// <summary>
    /// Set in Start, so it stays null until this object's Start has run.
    /// </summary>
    public static ScoreBoard Instance;
	
    void Start()
    {
        Instance = this;
        LogIn();
    }


    //============================================
    void Awake()
    {
        PlayGamesPlatform.Activate();
        // Only logs the sign-in state as it is now, before LogIn in Start has tried to sign in.
        OnConnectionResponse(PlayGamesPlatform.Instance.localUser.authenticated);
    }

    void OnConnectionResponse(bool authenticated)
    {
        if (authenticated)
        {
            Debug.Log("Succes");
        }
        else
        {
            Debug.Log("Erros");
        }
    }

    public void LogIn()
    {

        PlayGamesClientConfiguration configuration = new PlayGamesClientConfiguration.Builder().EnableSavedGames().Build();
        PlayGamesPlatform.InitializeInstance(configuration);
        PlayGamesPlatform.DebugLogEnabled = true;  //Log açık
        PlayGamesPlatform.Activate(); //aktif ediyoruz.
        // 0 means sign-in is allowed; a failed attempt stores 1, so later LogIn calls skip the
        // prompt.
        if(GameValues.islogin == 0)
        {

        //Bu kısım en önemlisi SPlayGamesPlatform yani Google hesabına giriş
        Social.localUser.Authenticate((bool Success) =>
        {
            if (Success)
            {
                Debug.Log("giriş Yapıldı");
                GameValues.islogin = 0;
            }
            else
            {
                Debug.LogWarning("Giriş Yapılamadı");
                GameValues.islogin = 1;
            }
        });
        }
    }

    public void OnShowLeaderBoard()
    {
        if (PlayGamesPlatform.Instance.IsAuthenticated())
        {
            PlayGamesPlatform.Instance.ShowLeaderboardUI("YOUR_LEADERBOARD_ID"); // Google Play Service konsolundan alınan leaderboard değeri
        }
    }

//============================================

    public void OnAddScoreToLeaderBorad()
    {
        if (Social.localUser.authenticated)
        {
            // The callback runs later and only logs; the leaderboard UI opens right away without
            // waiting for it.
            Social.ReportScore(GameValues.BestScore, "YOUR_LEADERBOARD_ID", success =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
            OnShowLeaderBoard();
        }
    }

    /// <summary>
    /// Static, so it needs no Instance; it reports like OnAddScoreToLeaderBorad but does not open
    /// the leaderboard.
    /// </summary>
    public static void PostHighScore()
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(GameValues.BestScore, "YOUR_LEADERBOARD_ID", success =>
            {
                if (success)
                {
                    Debug.Log("Update Score Success");
                }
                else
                {
                    Debug.Log("Update Score Fail");
                }
            });
        }
    }
}
