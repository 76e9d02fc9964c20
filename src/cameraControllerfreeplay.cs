/*
 * Follows a target with a damped chase camera and draws the free-play screen's overlay with IMGUI.
 * Start resets the score, disable and fail PlayerPrefs values, which carMotor also reads, so each
 * load of this scene starts them at zero. LateUpdate runs after the target has moved in that frame
 * and places the camera from the target's yaw and height. OnGUI draws the score label and Menu
 * button every frame, then opens full-screen windows from three flags. The startup window stays up
 * until its GO button clears it, and the end window picks a success or failure screen from the
 * disable and fail values.
 */
using UnityEngine;

[System.Serializable]
public class cameraControllerfreeplay : MonoBehaviour
{
/// <summary>
/// Must be assigned; LateUpdate dereferences it every frame.
/// </summary>
public Transform target;
private bool orbit;
public float distance = 10.0f;
private float maxDistance;
public float height = 5.0f;
/// <summary>
/// Used as a Lerp fraction per frame, so at 50 fps a value of 2 closes 2 × 0.02 = 4% of the
/// remaining height gap each frame.
/// </summary>
public float heightDamping = 2.0f;
public float rotationDamping = 3.0f;
public float xSpeed = 250.0f;
public float ySpeed = 120.0f;
public int yMinLimit = -20;
public int yMaxLimit = 80;
public int curlvl;
private float x = 0.0f;
private float y = 0.0f;
public GUIStyle timelabel;
public GUIStyle gplayButton;
public GUIStyle loading;
public GUIStyle startupstyle;
public GUIStyle endstyle;
public GUIStyle labelstyle;
public GUIStyle mgames;
public GUIStyle bbutton;
public bool adshown = true;
/// <summary>
/// While true, OnGUI sets showstartup again on every call, so the startup window keeps reopening
/// until GO clears this flag.
/// </summary>
public bool startup = true;
public float myTimer = 0;
public int targetscore = 40;
public int timelimit = 60;
public bool showwindow = false;
public bool showstartup = false;
public bool showend = false;
public int wtf;
        
        void Start () {
        // A value of -1 is SleepTimeout.NeverSleep, which keeps the screen on during play.
        Screen.sleepTimeout = -1;
            var angles = transform.eulerAngles;
            x = angles.y;
            y = angles.x;
        maxDistance = distance;
        
        // These keys carry the round's state between scripts; starting them at 0 lets carMotor's
        // FixedUpdate drive the car.
        PlayerPrefs.SetInt("score", 0);
        PlayerPrefs.SetInt("disable", 0);
        PlayerPrefs.SetInt("fail", 0);
        startup = true;
        }
        
        void Update () {
        		if (Input.GetKeyDown(KeyCode.Escape)) {
        			Application.LoadLevel(0);
        		}
        }
        
        void LateUpdate () {
        	var wantedRotationAngle = target.eulerAngles.y;
        	var wantedHeight = target.position.y + height;
        	
        	var currentRotationAngle = transform.eulerAngles.y;
        	var currentHeight = transform.position.y;
        	
        	// Damp the rotation around the y-axis
        	currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        
        	// Damp the height
        	currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        
        	// Convert the angle into a rotation
        	var currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);
        	
        	// Set the position of the camera on the x-z plane to:
        	// distance meters behind the target
        	transform.position = target.position;
        	// The rotation turns the unit forward vector to the damped yaw, so subtracting
        	// distance times it puts the camera that far behind the target.
        	transform.position -= currentRotation * Vector3.forward * distance;
        
        	// Set the height of the camera
        	Vector3 position = transform.position;
        	// Only the height is damped here; x and z follow the damped yaw exactly.
        	position.y = currentHeight;
        	transform.position = position;
        	
        	// Always look at the target
        	transform.LookAt (target);
        }
        
        void OnGUI() 
        {
        // Font sizes are recomputed on every OnGUI call so they scale with the screen: at 1080
        // pixels high, buttons and labels get 60, labelstyle 36 and bbutton 43 after integer
        // division.
        GUI.skin.button.fontSize = Screen.height/18;
            GUI.skin.label.fontSize = Screen.height/18;
        Rect customWindow = new Rect(0,0,Screen.width, Screen.height);
        labelstyle.fontSize = Screen.height/30;
        bbutton.fontSize = Screen.height/25;
        GUI.Label(new Rect(0, 0, (Screen.width/12)*4, (Screen.height/10)*1), "Objects Destroyed: "+PlayerPrefs.GetInt("score"), labelstyle);
        if (GUI.Button(new Rect((Screen.width/10)*4, 0, (Screen.width/10)*2, (Screen.height/10)*1), "Menu", timelabel)) 
        {
        		    Application.LoadLevel(0);
        }
        // showstartup can also be cleared while startup stays true, and this line would reopen the
        // window on the next call.
        if(startup) showstartup = true;
        
        // Each window needs its own id (0, 1, 2) so that IMGUI can track them separately.
        // DoMyWindow draws nothing, so window 0 shows only the loading style's background while a
        // level loads.
        if(showwindow) customWindow = GUI.Window (0, customWindow, DoMyWindow, "", loading);
        if(showstartup) customWindow = GUI.Window (1, customWindow, DoMyWindowstartup, "", startupstyle);
        if(showend) customWindow = GUI.Window (2, customWindow, DoMyWindowend, "", startupstyle);
        }
        
        /// <summary>
        /// Wraps only one turn before clamping: 400 with limits -20 and 80 becomes 40, but 800
        /// becomes 440 and then clamps to 80.
        /// </summary>
        public static float ClampAngle (float angle, float min, float max) 
        {
            if (angle < -360) angle += 360;
            if (angle > 360) angle -= 360;
            return Mathf.Clamp(angle, min, max);
        }
        
        void DoMyWindow (int windowID) {
        }
        
        void DoMyWindowstartup (int windowID) {
        	GUI.Label(new Rect(Screen.width/3, (Screen.height/10)*2, Screen.width/3, (Screen.height/10)*1), "Freeplay!", labelstyle);
        	// Only selection values 0 to 3 have a vehicle line; any other value leaves that row
        	// empty.
        	if(PlayerPrefs.GetInt("selection") == 0) GUI.Label(new Rect(Screen.width/6, (Screen.height/10)*3, (Screen.width/6)*4, (Screen.height/10)*1), "Current Vehicle: Buggy", labelstyle);
        	if(PlayerPrefs.GetInt("selection") == 1) GUI.Label(new Rect(Screen.width/6, (Screen.height/10)*3, (Screen.width/6)*4, (Screen.height/10)*1), "Current Vehicle: Tractor", labelstyle);
        	if(PlayerPrefs.GetInt("selection") == 2) GUI.Label(new Rect(Screen.width/6, (Screen.height/10)*3, (Screen.width/6)*4, (Screen.height/10)*1), "Current Vehicle: Garbage Truck", labelstyle);
        	if(PlayerPrefs.GetInt("selection") == 3) GUI.Label(new Rect(Screen.width/6, (Screen.height/10)*3, (Screen.width/6)*4, (Screen.height/10)*1), "Current Vehicle: Garbage Truck", labelstyle);
        	GUI.Label(new Rect(Screen.width/6, (Screen.height/10)*4, (Screen.width/6)*4, (Screen.height/10)*2), "Destroy as much as you like! No time limit.", labelstyle);
        	if(GUI.Button(new Rect(Screen.width/4, (Screen.height/10)*6, Screen.width/4, (Screen.height/10)*1), "MENU", bbutton)) 
        {
        Application.LoadLevel(0);
        }
        	if(GUI.Button(new Rect((Screen.width/4)*2, (Screen.height/10)*6, Screen.width/4, (Screen.height/10)*1), "GO!", bbutton)) 
        {
        		// Both flags must be cleared. If only showstartup were cleared, the startup check
        		// in OnGUI would reopen the window on the next call.
        		startup = false;
        		showstartup = false;
        }
        
        if(GUI.Button(new Rect((Screen.width/8)*3, (Screen.height/10)*7, Screen.width/4, (Screen.height/10)*1), "", mgames)) 
        {
  			Application.OpenURL("http://games.example/");
        }
        if(GUI.Button(new Rect((Screen.width/8)*3, (Screen.height/10)*8, Screen.width/4, (Screen.height/10)*1), "", gplayButton)) 
        {
        		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.demolition");
        }
        }
        
        void DoMyWindowend (int windowID) {
        
        // The two branches exclude each other. If disable and fail are both 1, neither branch
        // draws and the window stays empty.
        if(PlayerPrefs.GetInt("disable") >= 1 && PlayerPrefs.GetInt("fail") != 1)
        {
        if(adshown) adshown = false;
        // This is written again on every OnGUI pass for as long as the success screen is shown.
        PlayerPrefs.SetInt("payout", 1);
      GUI.Label(new Rect(Screen.width/3, 0, Screen.width/3, (Screen.height/10)*2), "Congratulations!", labelstyle);
            // The reward is curlvl squared times 1000, so level 3 shows 9000.
            GUI.Label(new Rect(Screen.width/3, (Screen.height/10)*2, Screen.width/3, (Screen.height/10)*2), "You earn:"+(curlvl*curlvl*1000), labelstyle);
		    if(GUI.Button(new Rect((Screen.width/3), (Screen.height/10)*8, (Screen.width/3), (Screen.height/10)*2), "Garage", timelabel)) 
        {
        		    Application.LoadLevel(1);
        }
		    if(GUI.Button(new Rect((Screen.width/3), (Screen.height/10)*6, (Screen.width/3), (Screen.height/10)*2), "Next Level!", timelabel)) 
        {
        		    // This raises the loading window for the frames before the next scene replaces
        		    // this one.
        		    showwindow = true;
        		    // This loads the next scene by build index, so it relies on the levels being
        		    // ordered consecutively in the build settings.
        		    Application.LoadLevel(Application.loadedLevel + 1);
        }
		
        }
        if(PlayerPrefs.GetInt("fail") >= 1 && PlayerPrefs.GetInt("disable") != 1)
        {
        		if(adshown) adshown = false;
            GUI.Label(new Rect(Screen.width/3, (Screen.height/10)*2, Screen.width/3, (Screen.height/10)*2), "Unlucky!", labelstyle);
		    if(GUI.Button(new Rect((Screen.width/3), (Screen.height/10)*8, (Screen.width/3), (Screen.height/10)*2), "Garage", timelabel)) 
        {
        		    Application.LoadLevel(1);
        }
		    if(GUI.Button(new Rect((Screen.width/3), (Screen.height/10)*6, (Screen.width/3), (Screen.height/10)*2), "Try again", timelabel)) 
        {
        		    showwindow = true;
        		    // This reloads the current scene, and Start then resets the PlayerPrefs
        		    // values.
        		    Application.LoadLevel(Application.loadedLevel);
        }
		
        }
        }
        
        void Main(){
        PlayerPrefs.SetInt("payout", 0);
        }
}
