/*
 * Gives this wall one of three materials, chosen once from Game_Controller's random number.
 */
using UnityEngine;

public class Wall_Control : MonoBehaviour {
	public Material wallTexture1, wallTexture2, wallTexture3;
	private int randNum;
	GameObject gameController;
	bool wallTexDrawn;
	// Use this for initialization
	void Start () {
		randNum = 0;
		wallTexDrawn = false;
		gameController = GameObject.FindGameObjectWithTag("gamecontroller");
	}
	
	// Update is called once per frame
	void Update () {

		// Polls until the number is nonzero; 1 and 2 pick the first two materials, any other value
		// the third, and the flag stops reassignment.
		if(randNum == 0)
		{
			randNum = gameController.GetComponent<Game_Controller>().GetRandomNumber;
		}
		if(wallTexDrawn == false && randNum != 0)
		{
			if(randNum == 1)
			{
				renderer.material = wallTexture1;
			}
			else if(randNum == 2)
			{
				renderer.material = wallTexture2;
			}
			else
			{
				renderer.material = wallTexture3;
			}
			wallTexDrawn = true;
		}
	}
}
