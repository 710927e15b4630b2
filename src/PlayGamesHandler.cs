/*
 * Sets up Google Play Games on Start with an email request, makes it the active Social platform,
 * then tries one sign-in whose result sets the authenticated flag. Every other method checks that
 * flag: score and achievement reports are skipped while it is false, and the two screen openers
 * show a message through the UI handler instead.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class PlayGamesHandler : MonoBehaviour
{
    public bool authenticated;
    public UIHandler ui;

    void Start()
    {
    PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
            .RequestEmail()
            .Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        SignIn();
    }

    private void SignIn()
    {
        // Sign-in finishes asynchronously; authenticated stays false until this callback reports
        // success, and a failed attempt is not retried here.
        Social.localUser.Authenticate((bool success) => {
            if (success)
            {
                authenticated = true;
                ((PlayGamesPlatform)Social.Active).SetGravityForPopups(Gravity.TOP);
            }
        });
    }

    public void UnlockAchievement(string id)
    {
        if (authenticated)
        {
            Social.ReportProgress(id, 100, success => { });
        }
    }

    public void AddScoreToLeaderboard(string leaderboardID, long score)
    {
        if (authenticated)
        {
            Social.ReportScore(score, leaderboardID, success => { });
        }
    }

    public void OpenAchievements()
    {
        if (authenticated)
        {
            Social.ShowAchievementsUI();
        }
        else
        {
            ui.Message("You're not connected to Google Play.", 1);
        }
    }

    public void OpenLeaderboard()
    {
        if (authenticated)
        {
            Social.ShowLeaderboardUI();
        }
        else
        {
            ui.Message("You're not connected to Google Play.", 1);
        }
    }
}
