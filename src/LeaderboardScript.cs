/*
 * Signs the player into Google Play Games at startup, then loads scene 1 whether or not sign-in
 * worked. The object survives scene loads, so UpdateMyScore can later post the cached
 * PlayerAtributes level to the leaderboard and open its UI.
 */
using UnityEngine;

using GooglePlayGames;
using GooglePlayGames.BasicApi;

using UnityEngine.SceneManagement;

public class LeaderboardScript : MonoBehaviour
{
    PlayerAtributes playerAtributes;
    private void Awake()
    {
        // Kept across scene loads so the cached PlayerAtributes reference and the score methods
        // remain usable after LoadScene switches scenes.
        DontDestroyOnLoad(gameObject);
        playerAtributes = GameObject.FindGameObjectWithTag("PlayerAtributes").GetComponent<PlayerAtributes>();
    }

    void Start()
    {
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder().Build();

        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.DebugLogEnabled = true;
        PlayGamesPlatform.Activate();

        Login();
    }

    public void Login()
    {
        PlayGamesPlatform.Instance.Authenticate((bool success) =>
        {
            // Both outcomes load scene 1, so a failed sign-in does not block the game; only the
            // log message differs.
            if (success == true)
            {
                Debug.Log("Login Sucess");
                LoadScene();
            }
            else
            {
                Debug.Log("Login failed");
                LoadScene();
            }
        });
    }

    private void LoadScene()
    {
        SceneManager.LoadScene(1);
    }
    public void UpdateMyScore()
    {
        Social.ReportScore(playerAtributes.level, GPGSIds.leaderboard_leaderboard,(bool success) =>
            {
                if (success == true)
                {
                    ShowScoreUI();
                }
                else
                {
                    // After a failed report, signs in again and opens the leaderboard only if that
                    // sign-in succeeds.
                    PlayGamesPlatform.Instance.Authenticate((bool successs) =>
                    {
                        if (successs == true)
                        {
                            ShowScoreUI();
                        }
                    });
                }
            });
    }

    public void ShowScoreUI()
    {
        PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }
}
