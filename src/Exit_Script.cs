using UnityEngine;

/// <summary>
/// Exit prompt. Yes quits the application and No returns to the pause menu.
/// </summary>
public class Exit_Script : MonoBehaviour {

	public Texture exitText, exitYes, exitNo;
	public GUIStyle emptyButtonBG;

	void OnGUI()
	{
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), exitText, emptyButtonBG);

		if(GUI.Button(new Rect(Screen.width/2 - (Screen.height/5) - 30, Screen.height/2 + (Screen.width/10), Screen.height/5, Screen.height/5), exitYes, emptyButtonBG))
		{
			Application.Quit();
		}

		if(GUI.Button(new Rect(Screen.width/2 + 30, Screen.height/2 + (Screen.width/10), Screen.height/5, Screen.height/5), exitNo, emptyButtonBG))
		{
			GetComponent<Pause_Script>().enabled = true;
			this.enabled = false;
		}
	}
}
