/*
 * Draws a full-screen pause overlay with a left column of square buttons, each a fifth of screen
 * height: resume, restart prompt, leaderboard, sound toggle and exit, plus a store link at bottom
 * right. Other screens are reached by enabling another script on this object and disabling this
 * one, so only one menu's OnGUI draws at a time. Awake loads the best time and sound flag from
 * PlayerPrefs; Start activates Play Games and caches Game_Controller.
 */
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class Pause_Script : MonoBehaviour {

	public Texture playTexture, pauseText, leaderTexture, soundOnTex, soundOffTex, exitTex, freeTex, newTexture;
	public GUIStyle emptyButtonBG;

	float highScore;
	int soundStatus;
	long scoreToSubmit;
	public GameObject joystickMove;

	Game_Controller gameCtrlr;

	// Use this for initialization
	void Start () {
		PlayGamesPlatform.Activate();
		gameCtrlr = GetComponent<Game_Controller>();
	}

	void Awake()
	{
		highScore = PlayerPrefs.GetFloat("BestTime");
		soundStatus = PlayerPrefs.GetInt("SoundStatus", 1);
		// Leaderboard scores are integers, so the best time is scaled by 100 and truncated: 12.5
		// seconds becomes 1250; it is read once here and reused by every submit.
		scoreToSubmit = (long)(highScore * 100);
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), pauseText, emptyButtonBG);

		// Resume undoes the pause: timeScale goes back to 1, the paused audio sources restart,
		// touch input and the joystick come back on, and this overlay switches off.
		if(GUI.Button(new Rect(0, 0, Screen.height / 5, Screen.height / 5), playTexture, emptyButtonBG))
		{
			GetComponent<Game_Controller>().setGamePause(false);
			Time.timeScale = 1;
			GameObject.Find("SoundControl").GetComponent(typeof(AudioSource)).audio.Play();
			GameObject.Find ("MovingSounds").GetComponent(typeof(AudioSource)).audio.Play();
			GameObject.Find ("Player1").GetComponent(typeof(AudioSource)).audio.Play();
			GetComponent (typeof(AudioSource)).audio.Play ();
			EasyTouch.SetEnabled(true);
			joystickMove.SetActive(true);
			this.enabled = false;

		}

		if(GUI.Button(new Rect(0, Screen.height / 5 * 1, Screen.height / 5, Screen.height / 5), newTexture, emptyButtonBG))
		{
			GetComponent<Reload_Script>().enabled = true;
			this.enabled = false;
		}

		if(GUI.Button(new Rect(0, Screen.height / 5 * 2, Screen.height / 5, Screen.height / 5), leaderTexture, emptyButtonBG))
		{
			#region Leaderboards
			// When signed out, sign in first and report only on success; the leaderboard opens
			// only after a successful report, so a failure at either step shows nothing.
			if (!Social.localUser.authenticated)
			{
				Social.localUser.Authenticate((bool success) =>
                {
				    if (success)
				    {
				        Social.ReportScore(scoreToSubmit, "YOUR_LEADERBOARD_ID",(bool successes) =>
				        {
				            if (successes)
				            {
								((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
				            }
				        });
				        
				    }
				});
			}
			else if (Social.localUser.authenticated)
			{
				Social.ReportScore(scoreToSubmit, "YOUR_LEADERBOARD_ID",(bool successes) =>
				       {
							if (successes)
							{
								((PlayGamesPlatform)Social.Active).ShowLeaderboardUI("YOUR_LEADERBOARD_ID");
							}
							});
			}
			
			#endregion
		}

		// A missing key reads as 1, the default that Game_Controller saves, so sound starts as on.
		// Any other value draws no sound button.
		if(soundStatus == 1)
		{
			if(GUI.Button(new Rect(0, Screen.height / 5 * 3, Screen.height / 5, Screen.height / 5), soundOnTex, emptyButtonBG))
			{
				// Changing the field at once makes the next GUI pass draw the other icon; the pref
				// keeps the choice across sessions.
				soundStatus = 0;
				PlayerPrefs.SetInt("SoundStatus", 0);
				gameCtrlr.MakeVolumeZero();
			}
		}
		else if(soundStatus == 0)
		{
			if(GUI.Button(new Rect(0, Screen.height / 5 * 3, Screen.height / 5, Screen.height / 5), soundOffTex, emptyButtonBG))
			{
				soundStatus = 1;
				PlayerPrefs.SetInt("SoundStatus", 1);
				gameCtrlr.MakeVolumeHighest();
			}
		}

		if(GUI.Button(new Rect(0, Screen.height / 5 * 4, Screen.height / 5, Screen.height / 5), exitTex, emptyButtonBG))
		{
			GetComponent<Exit_Script>().enabled = true;
			this.enabled = false;
		}

		if(GUI.Button(new Rect(Screen.width - Screen.height / 5, Screen.height / 5*4, Screen.height / 5, Screen.height / 5), freeTex, emptyButtonBG))
		{
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
		}
	}
}
