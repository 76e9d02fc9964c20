/*
 * Runs a timed round in which the player destroys objects, plus a chase camera, for one scene.
 * Start clears the score, disable and fail PlayerPrefs keys. Update counts myTimer up and turns
 * those keys into a win or a loss. OnGUI reads the same keys each frame to draw the score, the
 * clock and either the win or the fail overlay. LateUpdate keeps the camera behind and above
 * target, with damped turning and height.
 */
using UnityEngine;

[System.Serializable]
public class cameraController2 : MonoBehaviour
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
	private float x = 0.0f;
	private float y = 0.0f;
	public GUIStyle timelabel = null;
	public GUIStyle gplayButton = null;
	public GUIStyle loading = null;
	public float myTimer = 0;
	public int targetscore = 40;
	public int timelimit = 60;
	public bool showwindow = false;
	public bool adshown = false;

	public virtual void Start()
	{
		// A sleep timeout of -1 is SleepTimeout.NeverSleep, so the screen stays on during the
		// round.
		Screen.sleepTimeout = -1;
		Vector3 angles = transform.eulerAngles;
		x = angles.y;
		y = angles.x;
		maxDistance = distance;
		// Resetting the keys here means that reloading the scene, as the Try again button does,
		// starts a fresh round.
		PlayerPrefs.SetInt("score", 0);
		PlayerPrefs.SetInt("disable", 0);
		PlayerPrefs.SetInt("fail", 0);
	}

	public virtual void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
			Application.LoadLevel(0);
		// A win is recorded only while fail is unset, so a score reached after time runs out
		// cannot turn the round into a win.
		if (PlayerPrefs.GetInt("score") >= targetscore && PlayerPrefs.GetInt("fail") < 1)
		{
			PlayerPrefs.SetInt("disable", 1);
		}
		// A win stops the clock before the limit, so fail can only be set when the target was not
		// reached in time.
		if (myTimer < (timelimit) && PlayerPrefs.GetInt("fail") < 1 && PlayerPrefs.GetInt("disable") < 1)
		{
			myTimer += Time.deltaTime;
		}
		// myTimer is not clamped, so it keeps the overshoot of the frame that crossed the limit.
		if (myTimer >= timelimit)
		{
			PlayerPrefs.SetInt("fail", 1);
		}
	}

	/// <summary>
	/// LateUpdate runs after all Updates, so the camera uses where target ended up this frame;
	/// target must be assigned or the first access throws.
	/// </summary>
	public virtual void LateUpdate()
	{
		var wantedRotationAngle = target.eulerAngles.y;
		var wantedHeight = (target.position.y + height);
		
		var currentRotationAngle = transform.eulerAngles.y;
		var currentHeight = transform.position.y;
		
		// Each frame closes a fraction of the gap: with rotationDamping 3 and a 0.02 s frame, t is
		// 0.06, so the yaw moves 6% of the way; LerpAngle takes the short way across 0/360.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, (rotationDamping * Time.deltaTime));
		
		
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, (heightDamping * Time.deltaTime));
		
		var currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		
		transform.position = target.position;
		// Steps back distance units along the smoothed yaw, which puts the camera behind the
		// target.
		transform.position -= (currentRotation * Vector3.forward * distance);
		
		// transform.position returns a copy, so the height is changed on a local Vector3 and
		// written back.
		Vector3 position = transform.position;
		position.y = currentHeight;
		transform.position = position;
		
		transform.LookAt(target);
	}

	public virtual void OnGUI()
	{
		// Text scales with the screen: a 1080-pixel-high screen gives size 60.
		GUI.skin.button.fontSize = Screen.height / 18;
		GUI.skin.label.fontSize = Screen.height / 18;
		timelabel.fontSize = Screen.height / 18;
		var fullscreen = new Rect(0, 0, Screen.width, Screen.height);
		GUI.Label(new Rect(0, 0, (Screen.width / 12) * 5, (Screen.height / 10) * 1), "Objects Destroyed: " + PlayerPrefs.GetInt("score") + "/" + targetscore, timelabel);
		// "f1" keeps one decimal, so 12.345 shows as 12.3.
		GUI.Label(new Rect((Screen.width / 10) * 4, 0, (Screen.width / 10) * 2, (Screen.height / 10) * 1), "Time: " + myTimer.ToString("f1"), timelabel);
		if (myTimer < 3)
		{
			GUI.Label(new Rect(Screen.width / 6, (Screen.height / 10) * 2, (Screen.width / 6) * 4, (Screen.height / 10) * 2), "Destroy " + targetscore + " objects within " + timelimit + " seconds!", timelabel);
		}
		if (PlayerPrefs.GetInt("disable") >= 1 && PlayerPrefs.GetInt("fail") != 1)
		{
			if (adshown == true)
			{
				adshown = false;
			}
			GUI.Label(new Rect(Screen.width / 12, (Screen.height / 10) * 2, (Screen.width / 6) * 5, (Screen.height / 10) * 2), "Congratulations on completing the final level!", timelabel);
			if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 10) * 6, (Screen.width / 3), (Screen.height / 10) * 2), "Level Select", timelabel))
			{
				showwindow = true;
				Application.LoadLevel(3);
			}
		}
		if (PlayerPrefs.GetInt("fail") >= 1 && PlayerPrefs.GetInt("disable") != 1)
		{
			if (adshown == true)
			{
				adshown = false;
			}
			GUI.Label(new Rect(Screen.width / 3, (Screen.height / 10) * 2, (Screen.width / 3), (Screen.height / 10) * 2), "Unlucky!", timelabel);
			if (GUI.Button(new Rect(Screen.width / 3, (Screen.height / 10) * 6, (Screen.width / 3), (Screen.height / 10) * 2), "Try again", timelabel))
			{
				Application.LoadLevel(Application.loadedLevel);
			}
		}
		if (showwindow == true)
		{
			fullscreen = GUI.Window(0, fullscreen, this.DoMyWindow, string.Empty, loading);
		}
	}

	/// <summary>
	/// Wraps only once by 360 and then clamps: 370 becomes 10, while 730 becomes 370 and is cut to
	/// max.
	/// </summary>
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

	public virtual void Main()
	{
	}

}
