/*
 * Runs a countdown round with a chase camera, a start screen and an end screen for one scene.
 * Start clears the score, disable and fail PlayerPrefs keys and fills myTimer with timelimit.
 * Update lowers the timer only after the start screen's GO button clears startup, and turns the
 * keys into a win or a loss. OnGUI draws the score and clock, opens window 1 while startup holds,
 * and opens window 2 once disable or fail is set. Those windows set curlvl and the payout key and
 * load scenes. LateUpdate keeps the camera behind and above target with damped turning and height.
 */
using UnityEngine;

[System.Serializable]
public class cameraController3 : MonoBehaviour
{
	public Transform target = null;
	private bool orbit = false;
	public float distance = 10.0f;
	private float maxDistance;
	public float height = 5.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float xSpeed = 250.0f;
	public float ySpeed = 120.0f;
	public int yMinLimit = -20;
	public int yMaxLimit = 80;
	public int curlvl = 0;
	private float x = 0.0f;
	private float y = 0.0f;
	public GUIStyle timelabel = null;
	public GUIStyle gplayButton = null;
	public GUIStyle loading = null;
	public GUIStyle startupstyle = null;
	public GUIStyle endstyle = null;
	public GUIStyle labelstyle = null;
	/// <summary>
	/// Starting true lets the first frame of either ending write adgone as 0 once and then clear
	/// the flag.
	/// </summary>
	public bool adshown = true;
	public bool startup = true;
	public float myTimer = 0;
	public int targetscore = 40;
	public int timelimit = 60;
	public bool showwindow = false;
	public bool showstartup = false;
	public bool showend = false;
	public int wtf = 0;

	public virtual void Start()
	{
		Screen.sleepTimeout = -1;
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		maxDistance = distance;
		PlayerPrefs.SetInt("score", 0);
		PlayerPrefs.SetInt("disable", 0);
		PlayerPrefs.SetInt("fail", 0);
		startup = true;
		// The clock counts down from the full limit; with timelimit 0 the first Update already
		// records a fail, even before GO.
		myTimer = timelimit;
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel(0);
		// A win is recorded only while fail is unset, and setting disable freezes the clock so the
		// remaining time stays shown.
		if (PlayerPrefs.GetInt("score") >= targetscore && PlayerPrefs.GetInt("fail") < 1)
		{
			PlayerPrefs.SetInt("disable", 1);
		}
		// Frozen while startup holds, so the start screen shows the full limit.
		if (myTimer > 0 && PlayerPrefs.GetInt("fail") < 1 && PlayerPrefs.GetInt("disable") < 1 && !startup)
		{
			myTimer -= Time.deltaTime;
		}
		if (myTimer <= 0)
		{
			// Clamping to 0 keeps the label at 0.0 rather than a negative time.
			myTimer = 0;
			PlayerPrefs.SetInt("fail", 1);
		}
	}

	public virtual void LateUpdate()
	{
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = (target.position.y + height);
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// With rotationDamping 3 and a 0.02 s frame, t is 0.06, so the yaw closes 6% of its gap
		// each frame.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, (rotationDamping * Time.deltaTime));
		
		
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, (heightDamping * Time.deltaTime));
		
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		transform.position = target.position;
		transform.position -= (currentRotation * Vector3.forward * distance);
		
		// transform.position returns a copy, so the height is set on a local Vector3 and written
		// back.
		Vector3 position = transform.position;
		position.y = currentHeight;
		transform.position = position;
		
		transform.LookAt(target);
	}

	public virtual void OnGUI()
	{
		GUI.skin.button.fontSize = Screen.height / 18;
		GUI.skin.label.fontSize = Screen.height / 18;
		var fullscreen = new Rect(0, 0, Screen.width, Screen.height);
		labelstyle.fontSize = Screen.height / 18;
		GUI.Label(new Rect(0, 0, (Screen.width / 12) * 5, (Screen.height / 10) * 1), "Objects Destroyed: " + PlayerPrefs.GetInt("score") + "/" + targetscore, labelstyle);
		GUI.Label(new Rect((Screen.width / 10) * 4, 0, (Screen.width / 10) * 2, (Screen.height / 10) * 1), "Time: " + myTimer.ToString("f1"), labelstyle);
		// showstartup is set again every frame while startup holds, so closing the start window
		// also needs startup cleared, which GO does.
		if (startup == true)
		{
			showstartup = true;
		}
		// Either ending sets showend; the end window itself decides which message to draw.
		if (PlayerPrefs.GetInt("disable") >= 1 && PlayerPrefs.GetInt("fail") != 1)
		{
			if (adshown == true)
			{
				PlayerPrefs.SetInt("adgone", 0);
				adshown = false;
			}
			showend = true;
		}
		if (PlayerPrefs.GetInt("fail") >= 1 && PlayerPrefs.GetInt("disable") != 1)
		{
			if (adshown == true)
			{
				PlayerPrefs.SetInt("adgone", 0);
				adshown = false;
			}
			showend = true;
		}
		// Each window has its own id (0, 1 or 2), so several can be open in one frame; fullscreen
		// is rebuilt every call, so a window's returned rect is not kept.
		if (showwindow == true)
		{
			fullscreen = GUI.Window(0, fullscreen, this.DoMyWindow, string.Empty, loading);
		}
		if (showstartup == true)
		{
			fullscreen = GUI.Window(1, fullscreen, this.DoMyWindowstartup, string.Empty, startupstyle);
		}
		if (showend == true)
		{
			fullscreen = GUI.Window(2, fullscreen, this.DoMyWindowend, string.Empty, startupstyle);
		}
	}

	public static float ClampAngle(float angle, float min, float max)
	{
		if (angle < -360)
			angle += 360;
		if (angle > 360)
			angle -= 360;
		return Mathf.Clamp(angle, min, max);
	}

	public virtual void DoMyWindow(int windowID)
	{
	}

	/// <summary>
	/// Names the level by scene index, with 4 through 11 giving Level 1 through 8 and curlvl 1
	/// through 8. Any other index draws no title and leaves curlvl unchanged. curlvl is set only
	/// while this window is drawn, before GO, and the end window's reward reads it.
	/// </summary>
	public virtual void DoMyWindowstartup(int windowID)
	{
		if (Application.loadedLevel == 4)
		{
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Level 1", labelstyle);
			curlvl = 1;
		}
		if (Application.loadedLevel == 5)
		{
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Level 2", labelstyle);
			curlvl = 2;
		}
		if (Application.loadedLevel == 6)
		{
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Level 3", labelstyle);
			curlvl = 3;
		}
		if (Application.loadedLevel == 7)
		{
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Level 4", labelstyle);
			curlvl = 4;
		}
		if (Application.loadedLevel == 8)
		{
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Level 5", labelstyle);
			curlvl = 5;
		}
		if (Application.loadedLevel == 9)
		{
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Level 6", labelstyle);
			curlvl = 6;
		}
		if (Application.loadedLevel == 10)
		{
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Level 7", labelstyle);
			curlvl = 7;
		}
		if (Application.loadedLevel == 11)
		{
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Level 8", labelstyle);
			curlvl = 8;
		}
		// selection values outside 0 to 3 draw no vehicle line.
		if (PlayerPrefs.GetInt("selection") == 0)
		{
			GUI.Label(new Rect(Screen.width / 6, (Screen.height / 10) * 2, (Screen.width / 6) * 4, (Screen.height / 10) * 2), "Current Vehicle: Buggy", labelstyle);
		}
		if (PlayerPrefs.GetInt("selection") == 1)
		{
			GUI.Label(new Rect(Screen.width / 6, (Screen.height / 10) * 2, (Screen.width / 6) * 4, (Screen.height / 10) * 2), "Current Vehicle: Tractor", labelstyle);
		}
		if (PlayerPrefs.GetInt("selection") == 2)
		{
			GUI.Label(new Rect(Screen.width / 6, (Screen.height / 10) * 2, (Screen.width / 6) * 4, (Screen.height / 10) * 2), "Current Vehicle: Garbage Truck", labelstyle);
		}
		if (PlayerPrefs.GetInt("selection") == 3)
		{
			GUI.Label(new Rect(Screen.width / 6, (Screen.height / 10) * 2, (Screen.width / 6) * 4, (Screen.height / 10) * 2), "Current Vehicle: Garbage Truck", labelstyle);
		}
		GUI.Label(new Rect(Screen.width / 6, (Screen.height / 10) * 4, (Screen.width / 6) * 4, (Screen.height / 10) * 2), "Destroy " + targetscore + " objects within " + timelimit + " seconds!", labelstyle);
		if (GUI.Button(new Rect(Screen.width / 4, (Screen.height / 10) * 7, Screen.width / 4, Screen.height / 10), "MENU", timelabel))
		{
			Application.LoadLevel(0);
		}
		// Clearing both flags closes this window and lets the next Update start the countdown.
		if (GUI.Button(new Rect((Screen.width / 4) * 2, (Screen.height / 10) * 7, Screen.width / 4, Screen.height / 10), "GO!", timelabel))
		{
			startup = false;
			showstartup = false;
		}
	}

	/// <summary>
	/// The two branches exclude each other, because a win needs fail below 1 and a loss needs
	/// disable other than 1.
	/// </summary>
	public virtual void DoMyWindowend(int windowID)
	{
		if (PlayerPrefs.GetInt("disable") >= 1 && PlayerPrefs.GetInt("fail") != 1)
		{
			if (adshown == true)
			{
				adshown = false;
			}
			// payout is written as 1 on every frame the win message is drawn.
			PlayerPrefs.SetInt("payout",1);
			GUI.Label(new Rect(Screen.width / 3, 0, Screen.width / 3, (Screen.height / 10) * 2), "Congratulations!", labelstyle);
			// The reward grows with the square of the level: curlvl 3 gives 3*3*1000 = 9000, and
			// curlvl 0 gives 0.
			GUI.Label(new Rect(Screen.width / 3, (Screen.height / 10) * 2, Screen.width / 3, (Screen.height / 10) * 2), "You earn:"+(curlvl*curlvl*1000), labelstyle);
			if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 10) * 6, (Screen.width / 3), (Screen.height / 10) * 2), "Menu", timelabel))
			{
				showwindow = true;
				Application.LoadLevel(0);
			}
		}
		if (PlayerPrefs.GetInt("fail") >= 1 && PlayerPrefs.GetInt("disable") != 1)
		{
			if (adshown == true)
			{
				adshown = false;
			}
			GUI.Label(new Rect(Screen.width / 3, (Screen.height / 10) * 2, (Screen.width / 3), (Screen.height / 10) * 2), "Unlucky!", labelstyle);
			if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 10) * 6, (Screen.width / 3), (Screen.height / 10) * 2), "Try again", timelabel))
			{
				showwindow = true;
				// Reloading the current scene runs Start again, which resets the keys and the
				// clock.
				Application.LoadLevel(Application.loadedLevel);
			}
		}
	}
	/// <summary>
	/// Writes 0 to payout; nothing in this class calls it.
	/// </summary>
	public virtual void Main()
	{
		PlayerPrefs.SetInt("payout", 0);
	}

}
