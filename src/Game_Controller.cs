using UnityEngine;
using System.Collections;

public class Game_Controller : MonoBehaviour {
	
	int totalDiamond;

	int mazeSize;

	int restSeconds;
	int roundedRestSeconds;
	int displaySeconds;
	int displayMinutes;
	float startTime; //to be initialize when game starts

	float guiTime = 0.0f;
	float timeSaved;
	string textOfTime;
	
	bool gameOverLose;
	bool gameOverWin;
	bool showTime;
	bool gameOverState;

	bool testMazeSize;

	int randomNumber;

	GameObject newFloor;
	GameObject newWall;

	public Texture pauseTexture;
	
	public GUIStyle emptyButtonBG;
	public GUIStyle myFont1;
	public GUIStyle myFont2;
	public GUIStyle myFont3;
	public GUIStyle myFont4;
	public GUIStyle myFont5;

	int diamondCollected;
	int diamondNeeded;

	int coinCollected;
	int coinNeeded;

	string questString;
	string diamondString;
	string coinString;

	GUIContent myGUIContent1;
	GUIContent myGUIContent2;
	public Texture coinImage;
	public Texture diamondImage;

	bool showQuest = true;

	bool flashingGUIDiamond;
	bool flashingGUICoin;

	bool diamondFilled;
	bool coinFilled;
	bool checkFilled;

	bool cubeCollider2Spawn;
	bool cubeSpawned;

	float nextTime = -1.0f;

	float tmpScore;
	float highScore;

	bool gamePaused;

	string hintText;
	bool hintShown;

	//makeshift timer sfx
	public AudioClip timeSound;
	bool playAudioNow;
	float beepTime;

	public GameObject joystickMove;

	//semi fix for score
	bool statSaved;
	bool stat2Saved;

	// Use this for initialization
	void Start () {
		hintText = "Return Now...Hurry!";
		playAudioNow = false;

		Time.timeScale = 1.0f;
		
		if(!PlayerPrefs.HasKey("BestTime"))
			PlayerPrefs.SetFloat("BestTime", 0);

		if(!PlayerPrefs.HasKey("CurrentTime"))
			PlayerPrefs.SetFloat("CurrentTime", 0);

		if(!PlayerPrefs.HasKey("SoundStatus"))
			PlayerPrefs.SetInt("SoundStatus", 1);

		gameOverWin = false;
		gameOverLose = false;

		restSeconds = 0;
		roundedRestSeconds = 0;
		displaySeconds = 0;
		displayMinutes = 0;

		showTime = false;

		// Random.Range with int arguments leaves out the upper bound, so the value is 1, 2 or 3.
		randomNumber = Random.Range(1, 4);

		GetComponent<Pause_Script>().enabled = false;
		GetComponent<Exit_Script>().enabled = false;
		GetComponent<Reload_Script>().enabled = false;

		gamePaused = false;

		diamondNeeded = diamondCollected = coinNeeded = coinCollected = 0;

		myGUIContent1 = new GUIContent();
		myGUIContent2 = new GUIContent();
		
		gameOverState = false;

		statSaved = false;
		stat2Saved = false;
	}

	void Awake ()
	{
		StartCoroutine ("counterTimer");

		newWall = (GameObject)Instantiate(Resources.Load("Wall"), new Vector3(0f, 0f, -5.5f), Quaternion.identity);
		// This lays six floor tiles at z = 0 down to -5. Side walls at x = ±0.5 cover z = -1 to
		// -5, and the end wall sits at z = -5.5, where the exit is spawned later.
		for (int i = 0; i > -6; i--)
		{
			newFloor = (GameObject)Instantiate(Resources.Load("Floor"), new Vector3(0f, -0.5f, 0f + i), Quaternion.Euler(90f, 0f, 0f));
		}

		for (int i = -1; i > -6; i--)
		{
			newWall = (GameObject)Instantiate(Resources.Load("Wall"), new Vector3(-0.5f, 0f, 0f + i), Quaternion.Euler(0, 90f, 0));
		}

		for (int i = -1; i > -6; i--)
		{
			newWall = (GameObject)Instantiate(Resources.Load("Wall"), new Vector3(0.5f, 0f, 0f + i), Quaternion.Euler(0, 90f, 0));
		}

		highScore = PlayerPrefs.GetFloat("BestTime");

		///sound
		if(PlayerPrefs.GetInt("SoundStatus", 1) == 1)
		{
			this.audio.volume = 1;
			GameObject.Find("SoundControl").GetComponent(typeof(AudioSource)).audio.volume = 1;
			GameObject.Find("MovingSounds").GetComponent(typeof(AudioSource)).audio.volume = 1;

			GameObject.Find("Player1").GetComponent(typeof(AudioSource)).audio.volume = 1;
		}
		else if(PlayerPrefs.GetInt("SoundStatus") == 0)
		{
			this.audio.volume = 0;
			GameObject.Find("SoundControl").GetComponent(typeof(AudioSource)).audio.volume = 0;
			GameObject.Find("MovingSounds").GetComponent(typeof(AudioSource)).audio.volume = 0;

			GameObject.Find("Player1").GetComponent(typeof(AudioSource)).audio.volume = 0;
		}
	}

	void Update () {

		if(mazeSize > 0 && !testMazeSize && totalDiamond > 0)
		{
			// Countdown length in seconds, set once after both the maze size and the diamond count
			// have been supplied. mazeSize / 5 is integer division. With mazeSize 20: (50 + 4 - 5)
			// * 2 = 98 seconds.
			startTime = ((mazeSize * 2.5f) + (mazeSize / 5) - 5) * 2;
			testMazeSize = true;
		}

		diamondNeeded = totalDiamond;
		// Coin goal from the cells left after diamonds and one more cell. With mazeSize 20 and 5
		// diamonds: 14 * 5 / 6 = 11, plus 14 % 6 = 2, giving 13 coins. It is recomputed every
		// frame, so it follows later calls to the setters.
		coinNeeded = (((mazeSize - totalDiamond) - 1) * 5) / 6 + ((mazeSize - totalDiamond) - 1) % 6;

		//Quest & GUI
		questString = "Your Quests:\n" +
					"1. Collect " + diamondNeeded + " Diamonds\n" +
					"2. Collect " + coinNeeded + " Coins\n" +
					"3. Return Here";

		diamondString = diamondCollected + "/" + diamondNeeded;
		coinString = coinCollected + "/" + coinNeeded;

		myGUIContent1.text = diamondString;
		myGUIContent1.image = diamondImage;

		myGUIContent2.text = coinString;
		myGUIContent2.image = coinImage;

		// Goals are not checked until counterTimer sets checkFilled after the intro. Before that
		// both needed counts can still be 0, which would mark the goals met at once.
		if(checkFilled)
		{
			if(diamondCollected >= diamondNeeded)
				diamondFilled = true;

			if(coinCollected >= coinNeeded)
				coinFilled = true;
		}

		if(diamondFilled && coinFilled)
			cubeCollider2Spawn = true;

		// cubeSpawned keeps the exit objects from being spawned again on later frames, since
		// diamondFilled and coinFilled never go back to false.
		if(cubeCollider2Spawn && !cubeSpawned)
		{
			newWall = (GameObject)Instantiate(Resources.Load("CubeCollider2"), new Vector3(0f, 1f, -5.5f), Quaternion.identity);
			newWall = (GameObject)Instantiate(Resources.Load("Finish"), new Vector3(0f, 0f, -5.5f), Quaternion.identity);
			cubeCollider2Spawn = false;
			cubeSpawned = true;
		}

		//Score
		if(!gameOverWin)
		{
			tmpScore = timeSaved;
		}
		else if(gameOverWin)
		{
			// Update keeps running after a win until the scene loads. These flags keep each
			// PlayerPrefs write to a single time.
			if(!statSaved)
			{
				PlayerPrefs.SetFloat("CurrentTime", tmpScore);
				statSaved = true;
			}
			
			// A higher score means more time left, so a larger value is the better one.
			if(tmpScore > highScore && !stat2Saved)
			{
				PlayerPrefs.SetFloat("BestTime", tmpScore);
				stat2Saved = true;
			}
	
			// This is called on every frame after the win, so several copies of the coroutine can
			// be running. Each of them loads the same scene.
			StartCoroutine ("GameOverTimer1");
		}

		if(gameOverLose || gameOverWin)
			gameOverState = true;

		if(playAudioNow)
		{
			beepTime -= Time.deltaTime;
		}

		// beepTime starts at 0 and nextTime at -1, so after playAudioNow is set one beep plays for
		// each second that passes. The first beep comes about a second after the countdown reaches
		// 11.
		if(beepTime <= nextTime)
		{
			nextTime -= 1.0f;
			this.audio.clip = timeSound;
			this.audio.Play();
		}
	}

	void OnGUI()
	{
		//Adjust font Size
		int w = Screen.width;
		
        myFont1.fontSize = w / 24;
		
        myFont2.fontSize = w / 24;
		
        myFont3.fontSize = w / 30;
		
        myFont5.fontSize = w / 30;


		// The quest text and the pause button are drawn only while none of the pause, exit or
		// reload screens is active.
		if(!GetComponent<Pause_Script>().enabled && !GetComponent<Exit_Script>().enabled && !GetComponent<Reload_Script>().enabled)
		{
			if(showQuest)
			{
				ShadowAndOutline.DrawOutline(new Rect(0, 0, Screen.width, Screen.height), questString, myFont2, Color.black, Color.cyan, 3f);
			}

			if(!gameOverLose)
			{
				//Pause Button
				if(GUI.Button(new Rect(0,0,Screen.height / 5,Screen.height / 5),pauseTexture, emptyButtonBG ) || Input.GetKey(KeyCode.Escape))
				{
					GameObject.Find("SoundControl").GetComponent(typeof(AudioSource)).audio.Stop();
					GameObject.Find("MovingSounds").GetComponent(typeof(AudioSource)).audio.Stop();

					GameObject.Find("Player1").GetComponent(typeof(AudioSource)).audio.Stop();

					this.audio.Stop();

					joystickMove.SetActive(false);

					GetComponent<Pause_Script>().enabled = true;

					gamePaused = true;

					EasyTouch.SetEnabled(false);
					
					// With timeScale at 0, the coroutines that depend on Time.deltaTime stop
					// advancing. Time.timeSinceLevelLoad also stops, so the countdown freezes.
					Time.timeScale = 0;
				}
			}
			
		}

		if(showTime)
		{
			//display diamond & coin

			if(!gameOverLose)
			{
				if(!diamondFilled)
				{
					GUI.Label(new Rect(Screen.height / 5 * 1, 0,Screen.height / 5, Screen.height / 5), myGUIContent1 , myFont3);
				}
				else if(diamondFilled)
				{
					GUI.Label(new Rect(Screen.height / 5 * 1, 0,Screen.height / 5, Screen.height / 5), myGUIContent1 , myFont5);
				}
						
				if(!coinFilled)
				{
					GUI.Label(new Rect(Screen.height / 5 * 2, 0,Screen.height / 5, Screen.height / 5), myGUIContent2, myFont3);
				}
				else if(coinFilled)
				{
					GUI.Label(new Rect(Screen.height / 5 * 2, 0,Screen.height / 5, Screen.height / 5), myGUIContent2, myFont5);
				}
			}

			// The countdown is taken from time since the level loaded, not from when showTime
			// became true. The five-second intro therefore counts against startTime.
			timeSaved = startTime - Time.timeSinceLevelLoad;

			//Seconds
			restSeconds = (int)(startTime - Time.timeSinceLevelLoad);
			
			//Time Over!
			if(restSeconds <= 0)
				gameOverLose = true;
			
			roundedRestSeconds = Mathf.CeilToInt(restSeconds);
			
			displaySeconds = roundedRestSeconds % 60;
			
			displayMinutes = roundedRestSeconds / 60;
			
			//Format that passed -> displayMinutes || displaySeconds
			textOfTime = string.Format("{0:00}:{1:00}", displayMinutes, displaySeconds);


			// The label turns red at 10 seconds or less. The beep is armed when exactly 11 whole
			// seconds remain.
			if(!gameOverLose)
			{
				if(restSeconds > 10)
				{
					ShadowAndOutline.DrawOutline(new Rect(0, 0, Screen.width, Screen.height / 5), textOfTime, myFont1, Color.black, Color.green, 3f);
				}
				else if(restSeconds <= 10)
				{
					ShadowAndOutline.DrawOutline(new Rect(0, 0, Screen.width, Screen.height / 5), textOfTime, myFont1, Color.black, Color.red, 3f);
				}

				//Make beep sound when 10 second left
				if(restSeconds == 11)
				{
					playAudioNow = true;
				}
			}
			else if(gameOverLose)
			{
				// This is started on every OnGUI call while gameOverLose is set. Each copy loads
				// the lose scene.
				StartCoroutine ("GameOverTimer2");
			}
		}
		
		if (flashingGUIDiamond)
		{
			GUI.Label(new Rect(Screen.height / 5 * 1, 0,Screen.height / 5, Screen.height / 5), string.Empty, myFont4);
			// A new coroutine starts on each OnGUI call while the flag is set. The first one to
			// finish clears the flag.
			StartCoroutine ("FlashingDiamondTimer");
		}
				
		if(flashingGUICoin)
		{
			GUI.Label(new Rect(Screen.height / 5 * 2, 0,Screen.height / 5, Screen.height / 5), string.Empty, myFont4);
			StartCoroutine ("FlashingCoinTimer");
		}


		// The hint stays up for about five seconds after both goals are met, then hintShown hides
		// it for good.
		if(!hintShown && diamondFilled && coinFilled)
		{
			ShadowAndOutline.DrawOutline(new Rect(0, 0, Screen.width, Screen.height), hintText, myFont2, Color.black, Color.cyan, 3f);
			//Hint Text
			StartCoroutine ("HintTimer");
		}
	}
	
	IEnumerator HintTimer()
	{
		// for number of seconds we say we want to wait.
		float timer = 5.0f;
		
		// counting down, will stop when we reach 0.
		while( timer >= 0.0f )
		{
			
			// equivalent to Update(), once per frame.
			yield return 0;
			
			// decrement timer by the amount of time passed between frames.
			timer -= Time.deltaTime;
		}
		
		// we're done waiting, now do our intended action.
		hintShown = true;
	}

	IEnumerator GameOverTimer1()
	{
		// for number of seconds we say we want to wait.
		float timer = 0.2f;
		
		// counting down, will stop when we reach 0.
		while( timer >= 0.0f )
		{
			
			// equivalent to Update(), once per frame.
			yield return 0;
			
			// decrement timer by the amount of time passed between frames.
			timer -= Time.deltaTime;
		}
		
		// we're done waiting, now do our intended action.
		Application.LoadLevel("gameoverwin");
	}
	
	IEnumerator GameOverTimer2()
	{
		// for number of seconds we say we want to wait.
		float timer = 0.2f;
		
		// counting down, will stop when we reach 0.
		while( timer >= 0.0f )
		{
			
			// equivalent to Update(), once per frame.
			yield return 0;
			
			// decrement timer by the amount of time passed between frames.
			timer -= Time.deltaTime;
		}
		
		// we're done waiting, now do our intended action.
		Application.LoadLevel("gameoverlose");
	}

	/// <summary>
	/// This is started from Awake, so the five-second intro begins before Start runs. When it ends,
	/// the quest text is replaced by the timer and goal checking begins.
	/// </summary>
	IEnumerator counterTimer()
	{
		// for number of seconds we say we want to wait.
		float timer = 5f;
		
		// counting down, will stop when we reach 0.
		while( timer >= 0.0f )
		{
			
			// equivalent to Update(), once per frame.
			yield return 0;
			
			// decrement timer by the amount of time passed between frames.
			timer -= Time.deltaTime;
		}
		
		// we're done waiting, now do our intended action.
		showTime = true;
		showQuest = false;

		checkFilled = true;
	}
	
	IEnumerator FlashingDiamondTimer()
	{
		// for number of seconds we say we want to wait.
		float timer = 0.05f;
		
		// counting down, will stop when we reach 0.
		while( timer >= 0.0f )
		{
			
			// equivalent to Update(), once per frame.
			yield return 0;
			
			// decrement timer by the amount of time passed between frames.
			timer -= Time.deltaTime;
		}
		
		// we're done waiting, now do our intended action.
		flashingGUIDiamond = false;
	}

	IEnumerator FlashingCoinTimer()
	{
		// for number of seconds we say we want to wait.
		float timer = 0.05f;
		
		// counting down, will stop when we reach 0.
		while( timer >= 0.0f )
		{
			
			// equivalent to Update(), once per frame.
			yield return 0;
			
			// decrement timer by the amount of time passed between frames.
			timer -= Time.deltaTime;
		}
		
		// we're done waiting, now do our intended action.
		flashingGUICoin = false;
	}

	public void setTotalDiamond(int i)
	{
		totalDiamond = i;
	}

	public void setGamePause(bool i)
	{
		gamePaused = i;
	}

	public bool GetGamePause
	{
			get
			{
				return gamePaused;
			}
	}

	public bool GameOverState
	{
		get
		{
			return gameOverState;
		}
	}

	public void setMazeSize(int i)
	{
		mazeSize = i;
	}

	public int GetRandomNumber
	{
		get 
		{
			return randomNumber;
		}
	}

	/// <summary>
	/// The argument is added to the current count, not stored in its place.
	/// </summary>
	public void setDiamondCollected(int i)
	{
		diamondCollected += i;
	}

	/// <summary>
	/// The argument is added to the current count, not stored in its place.
	/// </summary>
	public void setCoinCollected(int i)
	{
		coinCollected += i;
	}

	public void setFlashingGUIDiamond(bool i)
	{
		flashingGUIDiamond = i;
	}

	public void setFlashingGUICoin(bool i)
	{
		flashingGUICoin = i;
	}
	public void setGameOverWin(bool i)
	{
		gameOverWin = i;
	}
	

	public void MakeVolumeZero()
	{
		if(this.audio.volume != 0)
		{
			this.audio.volume = 0;
		}

		GameObject.Find("SoundControl").GetComponent(typeof(AudioSource)).audio.volume = 0;
		
		GameObject.Find("MovingSounds").GetComponent(typeof(AudioSource)).audio.volume = 0;
		
		GameObject.Find("Player1").GetComponent(typeof(AudioSource)).audio.volume = 0;
	}
	
	public void MakeVolumeHighest()
	{
		if(this.audio.volume != 1)
		{
			this.audio.volume = 1;
		}

		GameObject.Find("SoundControl").GetComponent(typeof(AudioSource)).audio.volume = 1;
		
		GameObject.Find("MovingSounds").GetComponent(typeof(AudioSource)).audio.volume = 1;
		
		GameObject.Find("Player1").GetComponent(typeof(AudioSource)).audio.volume = 1;
	}
}
