/*
 * Checks each job of the game through the built "game" scene, driving it with Game.Start, Game.Do
 * and direct Engine.Frame calls. xUnit makes a fresh instance for each test, and its constructor
 * points PlayerPrefs at a missing temp file, resets Time.timeScale and sends console output to a
 * log. Assertions then read the text screen from Drawn or Do, the scene's objects, saved
 * PlayerPrefs values and the logged lines that Said counts. Game.Start reloads the scene, so
 * objects from an earlier test are gone, but static fields outside the scene keep their values
 * unless reset here or by Start.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test a job of the design (J1-J12), through the example's "game" scene and the real scripts.
public class JobTests
{
	/// <summary>
	/// Collects everything the game prints: sounds, scene loads, sign-in and store lines.
	/// </summary>
	readonly StringWriter log = new StringWriter();

	public JobTests()
	{
		// GetTempFileName creates the file, and deleting it means no saved values, as on a first
		// launch, since PlayerPrefs reads only a file that exists.
		PlayerPrefs.path = Path.GetTempFileName();
		File.Delete(PlayerPrefs.path);
		// Each test is a fresh launch: a pause left by the test before must not carry over.
		Time.timeScale = 1;
		Console.SetOut(log);
	}

	/// <summary>
	/// Find matches active objects only, so these return null for a hidden object.
	/// </summary>
	static GameObject Player => GameObject.Find("Player1");
	static AudioSource Audio(string name) => GameObject.Find(name).GetComponent<AudioSource>();
	/// <summary>
	/// Volumes come in a fixed order: controller, music, footsteps, player.
	/// </summary>
	static float[] Volumes() => new[] { "GameController", "SoundControl", "MovingSounds", "Player1" }.Select(name => Audio(name).volume).ToArray();
	static GameObject[] All(string name) => GameObject.scene.Where(o => o.name == name).ToArray();
	/// <summary>
	/// Counts lines, so a sound played four times counts 4.
	/// </summary>
	int Said(string what) => log.ToString().Split('\n').Count(line => line.Contains(what));

	// Puts the player on each pickup from z = 1 to z = last, a frame each.
	static void Collect(int last)
	{
		// The player is at distance 0 from the pickup at that z and at least 1 from the rest, so
		// each frame touches one; a z whose pickup is already taken touches nothing.
		for (int z = 1; z <= last; z++)
		{
			Player.transform.position = new Vector3(0, 0, z);
			Engine.Frame(Game.Step);
		}
	}

	/// <summary>
	/// Plays a full winning round: past the opening 5 s, every pickup at z 1..19, a further delay,
	/// then onto the exit at z -5.5, 0.3 away, for a second of frames.
	/// </summary>
	static void Win(float delay)
	{
		Game.Start(20, 5);
		Game.Do("wait 5");
		Collect(19);
		Game.Do("wait " + delay);
		Player.transform.position = new Vector3(0, 0, -5.2f);
		Game.Do("wait 1");
	}

	[Fact]
	public void J1_RoundStartBuildsTheCorridorAndNamesTheQuest()
	{
		// With SoundStatus saved as 0, every source opens silent.
		PlayerPrefs.SetInt("SoundStatus", 0);
		Game.Start(20, 5);
		Assert.Contains("label \"Your Quests:\\n1. Collect 5 Diamonds\\n2. Collect 13 Coins\\n3. Return Here\" myFont2 cyan", Game.Drawn());
		Assert.Equal(6, All("Floor(Clone)").Length);
		var walls = All("Wall(Clone)");
		Assert.Equal(11, walls.Length);
		// One random number from 1 to 3 picks the texture for every wall.
		int number = GameObject.Find("GameController").GetComponent<Game_Controller>().GetRandomNumber;
		Assert.InRange(number, 1, 3);
		Assert.All(walls, wall => Assert.Equal("wallTexture" + number, wall.GetComponent<Renderer>().material.name));
		Assert.Equal(new float[] { 0, 0, 0, 0 }, Volumes());
	}

	[Fact]
	public void J1_FirstLaunchWithNoSavedSoundStartsWithSoundOn()
	{
		Game.Start(20, 5);
		Assert.Equal(new float[] { 1, 1, 1, 1 }, Volumes());
		// With nothing saved, the pause menu shows the sound-on button.
		Assert.Contains("button soundOnTex", Game.Do("click pauseTexture"));
	}

	[Fact]
	public void J2_CountdownTurnsRedBeepsAndLosesAtZero()
	{
		Game.Start(20, 5);
		string screen = Game.Do("wait 5");
		Assert.Contains("label \"01:32\" myFont1 green", screen);
		Assert.Contains("label diamondImage \"0/5\" myFont3", screen);
		Assert.Contains("label coinImage \"0/13\" myFont3", screen);
		Assert.DoesNotContain("Your Quests", screen);
		// At 5 + 81 = 86 s the clock still shows 00:11 in green with no beep; one more second
		// shows 00:10 in red.
		Assert.Contains("label \"00:11\" myFont1 green", Game.Do("wait 81"));
		Assert.Equal(0, Said("plays timeSound"));
		Assert.Contains("label \"00:10\" myFont1 red", Game.Do("wait 1"));
		Game.Do("wait 3");
		// Three more seconds give four beeps.
		Assert.Equal(4, Said("GameController plays timeSound"));
		Game.Do("wait 6.9");
		// Still running at 96.9 s, lost by 97.9 s.
		Assert.Null(Engine.ended);
		Game.Do("wait 1");
		Assert.Equal("gameoverlose", Engine.ended);
	}

	[Fact]
	public void J3_JoystickMovesAndTurnsInItsBandsWithFootstepsToMatch()
	{
		Game.Start(20, 5);
		// Each case gives the stick position, the z change expected over 1 s to two places, and
		// the footstep clip.
		foreach (var (x, y, metres, clip) in new[] { (0f, 1f, 1f, "runningSound"), (0f, 0.5f, 0.4f, "walkingSound"), (0f, -1f, -0.3f, "walkBackSound") })
		{
			float z = Player.transform.position.z;
			Game.Do(FormattableString.Invariant($"stick {x} {y}"));
			Game.Do("wait 1");
			Assert.Equal(metres, Player.transform.position.z - z, 2);
			Assert.Equal(clip, Audio("MovingSounds").clip.name);
			Assert.True(Audio("MovingSounds").isPlaying);
		}
		Game.Do("stick 1 0");
		Game.Do("wait 1");
		// Full right for 1 s turns 114 degrees, to the nearest degree, with the walking clip.
		Assert.Equal(114, Player.transform.rotation.eulerAngles.y, 0);
		Assert.Equal("walkingSound", Audio("MovingSounds").clip.name);

		// With no frame between these two commands only the release counts, which ends the move;
		// the player then stays put and footsteps stop.
		Game.Do("stick 0 1");
		Game.Do("stick 0 0");
		Game.Do("wait 1");
		var stopped = Player.transform.position;
		Game.Do("wait 1");
		Assert.Equal(stopped, Player.transform.position);
		Assert.False(Audio("MovingSounds").isPlaying);
	}

	[Fact]
	public void J4_PickupsCountSoundAndLeaveFireworks()
	{
		Game.Start(20, 5);
		Game.Do("wait 5");
		// The diamond at z 1 is taken: its counter rises, a one-off sound plays, one Diamond fewer
		// remains and Fireworks2 appears at its spot.
		Collect(1);
		Assert.Contains("label diamondImage \"1/5\" myFont3", Game.Drawn());
		Assert.Contains("label \"\" myFont4", Game.Drawn());
		Assert.Equal(1, Said("Player1 plays diamondCollected once"));
		Assert.Equal(4, All("Diamond").Length);
		Assert.Equal(1f, All("Fireworks2(Clone)").Single().transform.position.z);

		// Revisits z 1, where nothing is left, then takes diamonds 2..5 and the first coin at z 6.
		Collect(6);
		Assert.Contains("label diamondImage \"5/5\" myFont5", Game.Drawn());
		Assert.Contains("label coinImage \"1/13\" myFont3", Game.Drawn());
		Assert.Equal(1, Said("Player1 plays coinCollected once"));
		Assert.Equal(6f, All("Fireworks(Clone)").Single().transform.position.z);
		// 0.2 s is 4 frames, after which the myFont4 label is gone.
		Assert.DoesNotContain("myFont4", Game.Do("wait 0.2"));
	}

	[Fact]
	public void J5_ExitSpawnsOnceAfterTheIntroAndBothGoals()
	{
		Game.Start(20, 5);
		// Coins at z 18 and 19 are left, so even past the opening no exit appears.
		Collect(17);
		Game.Do("wait 5");
		Assert.Empty(All("Finish(Clone)"));

		// Now z 6 to 18 give the 13 coins, and the exit appears with its message.
		Collect(18);
		Assert.Contains("label \"Return Now...Hurry!\" myFont2 cyan", Game.Do("wait 4.5"));
		// The exit collider and the finish both stand at z -5.5, one of each.
		Assert.Equal(new Vector3(0, 1, -5.5f), All("CubeCollider2(Clone)").Single().transform.position);
		Assert.Equal(new Vector3(0, 0, -5.5f), All("Finish(Clone)").Single().transform.position);
		// The message is gone a second later.
		Assert.DoesNotContain("Return Now", Game.Do("wait 1"));
	}

	[Fact]
	public void J6_WinSavesTheTimeLeftAndKeepsTheBest()
	{
		// A win with no delay saves a time left between 91 and 93 s as both the best and the
		// current time.
		Win(0);
		Assert.Equal("gameoverwin", Engine.ended);
		float best = PlayerPrefs.GetFloat("BestTime");
		Assert.InRange(best, 91, 93);
		Assert.Equal(best, PlayerPrefs.GetFloat("CurrentTime"));

		// A second round 3 s slower saves a current time 3 lower, to one place, but keeps the
		// best.
		Win(3);
		Assert.Equal("gameoverwin", Engine.ended);
		Assert.Equal(best - 3, PlayerPrefs.GetFloat("CurrentTime"), 1);
		Assert.Equal(best, PlayerPrefs.GetFloat("BestTime"));
	}

	[Fact]
	public void J7_PauseFreezesAndPlayRestores()
	{
		Game.Start(20, 5);
		Game.Do("stick 0 1");
		// Half a second of walking before the pause, so the frozen position can be checked.
		Game.Do("wait 0.5");
		var screen = Game.Do("click pauseTexture");
		var at = Player.transform.position;
		Assert.Contains("button playTexture", screen);
		Assert.Contains("SoundControl stops music", log.ToString());
		// Time scale 0 makes every frame's deltaTime 0.
		Assert.Equal(0, Time.timeScale);
		Assert.False(All("Joystick").Single().activeSelf);
		Assert.False(EasyTouch.on);
		// Escape while paused leaves the screen unchanged.
		Assert.Equal(screen, Game.Do("key escape"));
		Game.Do("wait 1");
		Assert.Equal(at, Player.transform.position);

		screen = Game.Do("click playTexture");
		Assert.Contains("button pauseTexture", screen);
		Assert.DoesNotContain("button playTexture", screen);
		Assert.True(Audio("SoundControl").isPlaying);
		Assert.True(GameObject.Find("Joystick").activeSelf);
		Assert.True(EasyTouch.on);
		Game.Do("wait 0.5");
		Assert.NotEqual(at, Player.transform.position);

		// Escape during play pauses.
		Assert.Contains("button playTexture", Game.Do("key escape"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void J8_NewGameAsksThenReloadsAFreshRound()
	{
		Game.Start(20, 5);
		Game.Do("wait 10");
		Game.Do("click pauseTexture");
		// New game asks first, and No returns to the pause menu.
		Assert.Contains("button reloadYes", Game.Do("click newTexture"));
		Assert.Contains("button playTexture", Game.Do("click reloadNo"));
		Game.Do("click newTexture");
		Game.Do("click reloadYes");
		// Two loads: the start and the reload.
		Assert.Equal(2, Said("load scene game"));
		Assert.Contains("label \"01:32\" myFont1 green", Game.Do("wait 5.1"));
	}

	[Fact]
	public void J9_LeaderboardSignsInAndReportsHundredths()
	{
		// A best of 12.345 s reaches the board as 1234; the second leaderboard click shows it
		// again without signing in anew.
		PlayerPrefs.SetFloat("BestTime", 12.345f);
		Game.Start(20, 5);
		Game.Do("click pauseTexture");
		Game.Do("click leaderTexture");
		Game.Do("click leaderTexture");
		Assert.Equal(1, Said("Play Games: signed in"));
		Assert.Equal(2, Said("Play Games: leaderboard YOUR_LEADERBOARD_ID, best 1234"));
	}

	[Fact]
	public void J10_SoundButtonFlipsSavesAndCarriesToTheNextRound()
	{
		PlayerPrefs.SetInt("SoundStatus", 1);
		Game.Start(20, 5);
		Assert.Equal(new float[] { 1, 1, 1, 1 }, Volumes());
		Game.Do("click pauseTexture");
		// Each click flips all four volumes and saves SoundStatus.
		Assert.Contains("button soundOffTex", Game.Do("click soundOnTex"));
		Assert.Equal(new float[] { 0, 0, 0, 0 }, Volumes());
		Assert.Equal(0, PlayerPrefs.GetInt("SoundStatus"));
		Game.Do("click soundOffTex");
		Assert.Equal(new float[] { 1, 1, 1, 1 }, Volumes());
		Assert.Equal(1, PlayerPrefs.GetInt("SoundStatus"));

		// With sound off before a reload, the new round opens silent.
		Game.Do("click soundOnTex");
		Game.Do("click newTexture");
		Game.Do("click reloadYes");
		Assert.Equal(new float[] { 0, 0, 0, 0 }, Volumes());
	}

	[Fact]
	public void J11_ExitAsksThenQuits()
	{
		Game.Start(20, 5);
		Game.Do("click pauseTexture");
		// Exit asks first; No returns to the pause menu without ending the run.
		Assert.Contains("button exitYes", Game.Do("click exitTex"));
		Assert.Contains("button playTexture", Game.Do("click exitNo"));
		Assert.Null(Engine.ended);
		Game.Do("click exitTex");
		Game.Do("click exitYes");
		Assert.Equal("quit", Engine.ended);
	}

	[Fact]
	public void J12_MoreAppsOpensTheStore()
	{
		Game.Start(20, 5);
		Game.Do("click pauseTexture");
		Game.Do("click freeTex");
		// More apps prints exactly one line opening the store page.
		Assert.Equal(1, Said("open https://play.google.com/store/apps/developer?id=Example+Studio"));
	}
}
