/*
 * Runs the in-game HUD and menus for one run. Press handlers set direction and speed flags, and
 * each frame Update turns them into BaseController calls. Update also moves through the states in
 * gamePlay.gameState: it counts time during Play, takes a screen capture once during Crashing and
 * then switches to GameOver. On GameOver it runs once per scene load: it steps the ad counter,
 * submits and saves the static Score, shows the totals and menu, and clears Score. Sharing writes
 * the captured texture as a PNG and, outside the editor, hands it to an Android send intent.
 */
using UnityEngine;
using System;
using System.Collections;
using System.IO;

public class GameUI : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by all instances and kept across scene reloads; this class reads it
    /// for display and submission and sets it to 0 in the game-over branch of Update.
    /// </summary>
    public static int Score = 0;
    /// <summary>
    /// Seconds that have passed while the state is Play; the labels show it cut to an int, so 12.7
    /// shows as 12.
    /// </summary>
    private float timer = 0;

    public GameObject GameOverMenu;

    public GameObject Pause;
    public GameObject Resume;
    public GameObject PauseExit;


    public UILabel ScoreLabel;
    public UILabel TimeLabel;

    public GameObject TimeBar;
    public GameObject ScoreBar;

    public GameObject ReStart;
    public GameObject Share;
    public GameObject Exit;

    public GameObject TotalScore;
    public UILabel TotalScoreLabel;

    public GameObject OnScreen;
    public GameObject Left;
    public GameObject Right;
    public GameObject Race;
    public GameObject Brake;

    public GameObject LeaderBoard;

    /// <summary>
    /// Seconds spent in Crashing; it goes back to 0 once it passes 2.
    /// </summary>
    float CrashingTimer = 0;

    private Texture2D tex;

    void Start()
    {
        // The texture is screen-sized so that SaveScreenShot can copy the whole frame into it.
        tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);

        UIEventListener.Get(ReStart).onClick = ReStartClick;
        UIEventListener.Get(Share).onClick = ShareClick;
        UIEventListener.Get(Exit).onClick = ExitClick;
        UIEventListener.Get(Resume).onClick = ResumeClick;
        UIEventListener.Get(PauseExit).onClick = ExitClick;

        UIEventListener.Get(Left).onClick = LeftClick;
        UIEventListener.Get(Right).onClick = RightClick;
        UIEventListener.Get(Race).onClick = RaceClick;
        UIEventListener.Get(Brake).onClick = BrakeClick;
        UIEventListener.Get(LeaderBoard).onClick = LeaderBoardClick;

        // Each handler stores its pressed argument in a flag, so the flag stays set from press
        // until release.
        UIEventListener.Get(Left).onPress = LeftPressed;
        UIEventListener.Get(Right).onPress = RightPressed;
        UIEventListener.Get(Race).onPress = RacePressed;
        UIEventListener.Get(Brake).onPress = BrakePressed;

        if (gamePlay.gameSettings.controlType == GameSettings.ControlType.Swipe)
        {
            OnScreen.SetActive(true);
        }

        // Update calls the cached controller every frame, so gamePlay and its player must be
        // assigned before Start runs.
        controller =  gamePlay.player.GetComponent<BaseController>();
    }

    void LeftPressed(GameObject go, bool pressed)
    {
        if(pressed)
        {
            left = true;
        }
        else
        {
            left = false;
        }
    }

    void RightPressed(GameObject go, bool pressed)
    {
        if (pressed)
        {
            right = true;
        }
        else
        {
            right = false;
        }
    }

    void RacePressed(GameObject go, bool pressed)
    {
        if (pressed)
        {
            fast = true;
        }
        else
        {
            fast = false;
        }
    }

    void BrakePressed(GameObject go, bool pressed)
    {
        if (pressed)
        {
            brake = true;
        }
        else
        {
            brake = false;
        }
    }
    void LeftClick(GameObject g)
    {
    }
    void RightClick(GameObject g)
    {
    }
    void RaceClick(GameObject g)
    {
    }
    void BrakeClick(GameObject g)
    {
    }
    void LeaderBoardClick(GameObject g)
    {
        GameLB.showLeaderBoard();
    }
    void ResumeClick(GameObject g)
    {
        Pause.SetActive(false);
        gamePlay.SetPaused(false);
    }
    void ExitClick(GameObject g)
    {
        // Loads the scene at build index 1.
        Application.LoadLevel(1);
    }
    void ReStartClick(GameObject g)
    {
        ScoreBar.SetActive(false);
        pauseMenu = false;
        // Reloading the current scene creates a fresh instance of this component, so timer and the
        // instance flags start over.
        Application.LoadLevel(Application.loadedLevel);
    }

    void ShareClick(GameObject g)
    {
        ShareIntent();

    }

    IEnumerator SaveScreenShot()
    {
        // Waits until rendering has finished, so ReadPixels copies the completed frame.
        yield return new WaitForEndOfFrame();

        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();


    }


    void ShareIntent()
    {
        byte[] bytes = tex.EncodeToPNG();
        // The name uses local time to the second, so two shares within the same second write to
        // the same file.
        string path = Path.Combine(Application.persistentDataPath, DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        File.WriteAllBytes(path,bytes);
        // In the editor, the PNG is written but no intent is sent.
        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            // The text uses lastScore because Score has already been cleared by the time the share
            // button can be used.
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "This is my Score: " + lastScore + " and Time: "+(int)timer + " Download Game https://play.google.com/store/apps/details?id=com.example.roadracer");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "World Cup: Road Racer");
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }

       

    }


    public GamePlay gamePlay;
    /// <summary>
    /// Stops the game-over branch from running again; ReStartClick clears it.
    /// </summary>
    bool pauseMenu = false;
    int lastScore = 0;
    /// <summary>
    /// Ensures only one capture per crash; it is cleared when Crashing ends.
    /// </summary>
    bool screenShot = false;
    void Update()
    {

        //left,right,
        if (gamePlay.gameSettings.controlType == GameSettings.ControlType.Swipe)
        {
            // If both left and right are held, left wins; if neither is held, the car steers
            // straight.
            if (left)
            {
                controller.MoveLeft();
            }
            else if (right)
            {
                controller.MoveRight();
            }
            else
            {
                controller.MoveStraight();
            }
        }

        // Fast takes priority over brake, and with neither held the speed is normal.
        if(fast)
        {
            controller.MoveFast();
        }
        else if(brake)
        {
            controller.MoveSlow();
        }
        else
        {
            controller.MoveNormal();
        }

        // Escape or A pauses the game, but only during Play.
        if (Input.GetKeyDown(KeyCode.Escape)||Input.GetKeyDown(KeyCode.A))
        {
            if (gamePlay.gameState == GamePlay.GameState.Play)
            {
                gamePlay.SetPaused(true);
                Pause.SetActive(true);
            }
        }

        if (gamePlay.gameState == GamePlay.GameState.Crashing)
        {
            CrashingTimer += Time.deltaTime;
            // At 60 fps, the capture starts on about frame 31 of the crash, and GameOver follows
            // after about 121 frames.
            if(CrashingTimer>0.5f && !screenShot)
            {
                screenShot = true;
                StartCoroutine(SaveScreenShot());
            }
            if (CrashingTimer > 2)
            {
                gamePlay.gameState = GamePlay.GameState.GameOver;
                screenShot = false;
                CrashingTimer = 0;

            }
            
        }
        else if (gamePlay.gameState == GamePlay.GameState.Play)
        {
            timer += Time.deltaTime;
            ScoreLabel.text = "Score " + Score;
            TimeLabel.text = "Time " + (int)timer;
            

        }
        else if (gamePlay.gameState == GamePlay.GameState.GameOver && !pauseMenu)
        {
            if (!AdsShown)
            {
                // AdGap counts game overs, and the third one shows an interstitial: the values go
                // 1, 2, 3, and since 3 is greater than 2 the counter resets.
                AdsManager.AdGap ++;

                if(AdsManager.AdGap > 2)
                {
                    AdsManager.AdGap = 0;
                    AdsManager.ShowInterstitial(false);
                }

                AdsShown = true;
            }
            GameLB.submitScore(Score);
            // Kept for the share before Score is reset, because Score is static and would otherwise
            // carry into the next run.
            lastScore = Score;
            TotalScore.SetActive(true);
            // For example, a Score of 40 with a timer of 12.7 shows "40 Score/12 Secs".
            TotalScoreLabel.text = Score + " Score/" + (int)timer + " Secs";
            Score = 0;
            ScoreBar.SetActive(false);
            TimeBar.SetActive(false);
            OnScreen.SetActive(false);
            pauseMenu = true;
            GameOverMenu.SetActive(true);


        }
    }

    /// <summary>
    /// Limits the ad step to once for each scene load.
    /// </summary>
    bool AdsShown = false;

    bool right = false;
    bool left = false;
    bool normal = false;
    bool fast = false;
    bool brake = false;

    BaseController controller;
}
