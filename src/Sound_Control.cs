/*
 * Each frame reads the player's decayed joystick axes, picks one movement state and plays the
 * matching footstep clip on this object's AudioSource; no movement stops it.
 */
using UnityEngine;

public class Sound_Control : MonoBehaviour {

	public AudioClip walkingSound, runningSound, walkBackSound;

	GameObject player;
	float XjoyS, YjoyS;
	bool isWalking, isRunning, isWalkingBack;

	PlayerControl playerCtrl;

	// Use this for initialization
	void Awake () {
		isWalking = false;
		isRunning = false;
		isWalkingBack = false;
		player = GameObject.FindGameObjectWithTag ("player");
		playerCtrl = player.GetComponent<PlayerControl>();
	}
	
	// Update is called once per frame
	void Update () {
		XjoyS = playerCtrl.GetJoystickX;
		YjoyS = playerCtrl.GetJoystickY;

		// Checks run in order: backward first, then the walk and run bands; turning in place with
		// y exactly 0 also counts as walking.
		if (YjoyS < 0) {
			isWalkingBack = true;
			isWalking = false;
			isRunning = false;
		}
		else if (YjoyS > 0 && YjoyS <= .5f) {
			isWalking = true;
			isRunning = false;
			isWalkingBack = false;
		}
		else if (YjoyS > .5f) {
			isRunning = true;
			isWalking = false;
			isWalkingBack = false;
		}
		else if (XjoyS != 0 && YjoyS == 0) {
			isWalking = true;
			isRunning = false;
			isWalkingBack = false;
		}
		else {
			isWalking = false;
			isRunning = false;
			isWalkingBack = false;
		}

		PlayAudio ();
	}

	void PlayAudio ()
	{
		// The clip is swapped only when the state changes, so a playing clip isn't restarted each
		// frame; Play is skipped while timeScale is 0 during pause.
		if (isWalkingBack) {
			if (audio.clip != walkBackSound) {
				audio.Stop ();
				audio.clip = walkBackSound;
				} 
			if (!audio.isPlaying && Time.timeScale != 0) {
				audio.Play ();
			}
		} else if (isWalking) {
			if (audio.clip != walkingSound) {
				audio.Stop ();
				audio.clip = walkingSound;
				} 
			if (!audio.isPlaying && Time.timeScale != 0) {
				audio.Play ();
			}
		}
		else if (isRunning) {
			if (audio.clip != runningSound) {
				audio.Stop ();
				audio.clip = runningSound;
				} 
			if (!audio.isPlaying && Time.timeScale != 0) {
				audio.Play ();
			}
		}
		else {
			audio.Stop ();
		}
	}
}
