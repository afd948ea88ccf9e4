/*
 * Drives the player from joystick input and handles pickups. The EasyJoystick move event writes
 * raw axes; Update clamps them, decays them toward zero, and turns them into forward or backward
 * movement along local z plus yaw. The getters expose the decayed axes. Collisions report coins,
 * diamonds and the finish to the Game_Controller found by tag in Start.
 */
using UnityEngine;

public class PlayerControl : MonoBehaviour {
	private float x, y, z, movementSpeed;
	private float rotateSpeed;
	private float joyStickXValue, joyStickYValue;
	private GameObject fireWorks;
	private GameObject gameController;
	private float fTime;

	//Object to collect Sounds
	public AudioClip coinCollected, diamondCollected;
	Game_Controller gameCtrlr;
	
	// Use this for initialization
	void Start () {
		iTween.Init(gameObject);
		movementSpeed = 1f;
		rotateSpeed = 120;
		joyStickXValue = 0f;
		joyStickYValue = 0f;

		gameController = GameObject.FindGameObjectWithTag("gamecontroller");
		gameCtrlr = gameController.GetComponent<Game_Controller>();
	}
	
	// Update is called once per frame
	void Update () {
		y = 0;
		x = 0;

		// Caps backward input at -0.3 while forward keeps the full range up to 1.
		joyStickYValue = Mathf.Clamp(joyStickYValue, -.3f, 1f);
		if(Input.GetMouseButton(0))
		{
			// Held input resets the decay timer; after release it climbs by frame time to 1, so
			// the axes fade out within about a second, e.g. at 60 fps the first frame keeps about
			// 98% of the value.
			fTime = 0;

		}
		fTime += Time.deltaTime;

		fTime = Mathf.Clamp(fTime, 0, 1);
		joyStickYValue = Mathf.Lerp(joyStickYValue, 0, fTime);
		joyStickXValue = Mathf.Lerp(joyStickXValue, 0, fTime);
		// Speed bands: above 0.5 full speed, above 0 up to 0.5 at 40%, below 0 backward at 30%;
		// exactly 0 stays put.
		if(joyStickYValue > .5)
		{
			transform.Translate(x, y, movementSpeed * Time.deltaTime);
		}
		if(joyStickYValue <= .5 && joyStickYValue > 0f)
		{
			transform.Translate(x,y, movementSpeed * Time.deltaTime * .4f);
		}
		if(joyStickYValue < 0)
		{
			transform.Translate(x, y, -movementSpeed * Time.deltaTime * .3f);
		}
		

		transform.Rotate(0, joyStickXValue * rotateSpeed * Time.deltaTime, 0);
	}




	void OnCollisionEnter(Collision col)
	{
		if(col.gameObject.tag == "coin")
		{
			gameCtrlr.setCoinCollected(1);
			gameCtrlr.setFlashingGUICoin(true);
			audio.PlayOneShot(coinCollected);
			Destroy(col.transform.gameObject);
			// Destroy is deferred to the end of the frame, so the picked-up object's position is
			// still readable here.
			fireWorks = Instantiate(Resources.Load("Fireworks"), (col.transform.gameObject.transform.position), Quaternion.identity) as GameObject;
		}
		if(col.gameObject.tag == "diamond")
		{
			gameCtrlr.setDiamondCollected(1);
			gameCtrlr.setFlashingGUIDiamond(true);
			audio.PlayOneShot(diamondCollected);
			Destroy(col.transform.gameObject);
			fireWorks = Instantiate(Resources.Load("Fireworks2"), (col.transform.gameObject.transform.position), Quaternion.identity) as GameObject;
		}
		if(col.gameObject.tag == "finish")
		{
			gameCtrlr.setGameOverWin(true);
		}
	}

	void OnEnable()
	{
		EasyJoystick.On_JoystickMoveStart += HandleOn_JoystickMoveStart;
		EasyJoystick.On_JoystickMove += HandleOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += HandleOn_JoystickMoveEnd;
	}

	void HandleOn_JoystickMoveStart (MovingJoystick move)
	{
	}
	
	void HandleOn_JoystickMoveEnd (MovingJoystick move)
	{
	}

	void OnDisable()
	{
		//unsubscribe
		EasyJoystick.On_JoystickMoveStart -= HandleOn_JoystickMoveStart;
		EasyJoystick.On_JoystickMove -= HandleOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= HandleOn_JoystickMoveEnd;
	}
	void OnDestroy()
	{
		//unsubscribe
		EasyJoystick.On_JoystickMoveStart -= HandleOn_JoystickMoveStart;
		EasyJoystick.On_JoystickMove -= HandleOn_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= HandleOn_JoystickMoveEnd;
	}
	void HandleOn_JoystickMove (MovingJoystick move)
	{
		joyStickXValue = move.joystickAxis.x;
		joyStickYValue = move.joystickAxis.y;
	}
	//Encapsulation
	public float GetJoystickX
	{
		get { return joyStickXValue; }
	}

	public float GetJoystickY
	{
		get { return joyStickYValue; }
	}
}
