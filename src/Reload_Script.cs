/*
 * Restart confirmation: yes reloads the "game" scene, no returns to Pause_Script and disables
 * itself. Buttons sit either side of screen center, 30 pixels from it, each a fifth of screen
 * height square.
 */
using UnityEngine;

public class Reload_Script : MonoBehaviour {

	public Texture reloadText, reloadYes, reloadNo;
	public GUIStyle emptyButtonBG;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI()
	{
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), reloadText, emptyButtonBG);

		if(GUI.Button(new Rect(Screen.width/2 - (Screen.height/5) - 30, Screen.height/2 + (Screen.width/10), Screen.height/5, Screen.height/5), reloadYes, emptyButtonBG))
		{
			Application.LoadLevel("game");
		}

		if(GUI.Button(new Rect(Screen.width/2 + 30, Screen.height/2 + (Screen.width/10), Screen.height/5, Screen.height/5), reloadNo, emptyButtonBG))
		{
			GetComponent<Pause_Script>().enabled = true;
			this.enabled = false;
		}
	}
}
