/*
 * Draws the level select screen with immediate-mode GUI: a background, a title, three bottom
 * buttons and a four-by-two grid of level buttons. Once a level is picked, it draws a full-screen
 * loading window. Levels 2 to 8 are playable only when their gamecontrol.control flag is false; a
 * true flag draws a locked button instead. Level button N loads scene N+3, which is the same range
 * payout maps back to a level number.
 */
using UnityEngine;

public class lvlslctgui : MonoBehaviour
{
    public GUIStyle lvlselect;
    public GUIStyle gplayButton;
    public GUIStyle loading;
    public GUIStyle locked;
    public GUIStyle title;
    public GUIStyle back;
    public GUIStyle moreg;
    public Texture bkgrnd;
    public Texture window;
    public bool showwindow;

    private void Start()
	{
        // The value -1 is SleepTimeout.NeverSleep, so the screen stays on while this scene runs.
        Screen.sleepTimeout = -1;
        // Stores the current vehicle index from gamecontrol.control in PlayerPrefs under
        // "selection"; rotation.Update writes the same key every frame.
        PlayerPrefs.SetInt("selection", gamecontrol.control.selected);
    }
    private void Update()
	{
        // In Unity the Escape key is also the Android back button, and it returns to scene 0, the
        // same as the back button below.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.LoadLevel(0);
        }
    }

    private void OnGUI()
    {
        // Full-screen rectangle for the loading window. GUI.Window's returned position is written
        // back into it, but as a local it is rebuilt on every OnGUI call.
        Rect screenr = new Rect(0, 0, Screen.width, Screen.height);
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bkgrnd);

        // The arithmetic is integer, so Screen.height / 100 * 14 truncates first: at a height of
        // 1080 it gives 10 * 14 = 140, not 151.
        GUI.Label(new Rect(Screen.width / 3, Screen.height / 100 * 14, Screen.width / 3, Screen.height / 10), "Level Select", title);

        // The three bottom buttons share a row at eight tenths of the height and are each a
        // quarter of the width wide; their labels are empty, so their look comes entirely from the
        // styles.
        if (GUI.Button(new Rect(Screen.width / 100 * 40, (Screen.height / 10) * 8, Screen.width / 4, Screen.height / 10), "", back))
        {
            Application.LoadLevel(0);
			
        }
        if (GUI.Button(new Rect(Screen.width /10, (Screen.height/10)*8, Screen.width/4, Screen.height/10), "", moreg))
        {
            Application.OpenURL("http://games.example/");
        }
        if (GUI.Button(new Rect(Screen.width/6*4,(Screen.height/10)*8,Screen.width/4,Screen.height/10),"", gplayButton))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        }



        // Level buttons are square, using Screen.width / 9 for both sides. They sit in columns at
        // 1, 3, 5 and 7 ninths of the width and rows at 3 and 5 tenths of the height. Level 1 has
        // no lock check, so it is always playable.
        if (GUI.Button(new Rect(Screen.width/9*1, Screen.height/10*3, Screen.width/9, Screen.width/9), "1", lvlselect))
        {
            // The flag is set before loading, so the check at the end of this OnGUI draws the
            // loading window in the same pass as the click.
            showwindow = true;
            Application.LoadLevel(4);
        }
        // A true flag means locked, and the locked button that replaces it has an empty click
        // body. payout sets the next level's flag to false when a level pays out.
        if (!gamecontrol.control.level2)
        {
            if (GUI.Button(new Rect(Screen.width / 9 * 3, Screen.height / 10 * 3, Screen.width / 9, Screen.width / 9), "2", lvlselect))
            {
                showwindow = true;
                Application.LoadLevel(5);
            }
        }
        else if (GUI.Button(new Rect(Screen.width / 9 * 3, Screen.height / 10 * 3, Screen.width / 9, Screen.width / 9), "", locked))
        {
        
        }

        if (!gamecontrol.control.level3)
        {
            if (GUI.Button(new Rect(Screen.width / 9 * 5, Screen.height / 10 * 3, Screen.width / 9, Screen.width / 9), "3", lvlselect))
            {
                showwindow = true;
                Application.LoadLevel(6);
            }
        }
        else if (GUI.Button(new Rect(Screen.width / 9 * 5, Screen.height / 10 * 3, Screen.width / 9, Screen.width / 9), "", locked))
        {
        
        }

        if (!gamecontrol.control.level4)
        {
            if (GUI.Button(new Rect(Screen.width / 9 * 7, Screen.height / 10 * 3, Screen.width / 9, Screen.width / 9), "4", lvlselect))
            {
                showwindow = true;
                Application.LoadLevel(7);
            }
        }
        else if (GUI.Button(new Rect(Screen.width / 9 * 7, Screen.height / 10 * 3, Screen.width / 9, Screen.width / 9), "", locked))
        {
        
        }

        if (!gamecontrol.control.level5)
        {
            if (GUI.Button(new Rect(Screen.width / 9 * 1, Screen.height / 10 * 5, Screen.width / 9, Screen.width / 9), "5", lvlselect))
            {
                showwindow = true;
                Application.LoadLevel(8);
            }
        }
        else if (GUI.Button(new Rect(Screen.width / 9 * 1, Screen.height / 10 * 5, Screen.width / 9, Screen.width / 9), "", locked))
        {
        
        }

        if (!gamecontrol.control.level6)
        {
            if (GUI.Button(new Rect(Screen.width / 9 * 3, Screen.height / 10 * 5, Screen.width / 9, Screen.width / 9), "6", lvlselect))
            {
                showwindow = true;
                Application.LoadLevel(9);
            }
        }
        else if (GUI.Button(new Rect(Screen.width / 9 * 3, Screen.height / 10 * 5, Screen.width / 9, Screen.width / 9), "", locked))
        {
        
        }

        if (!gamecontrol.control.level7)
        {
            if (GUI.Button(new Rect(Screen.width / 9 * 5, Screen.height / 10 * 5, Screen.width / 9, Screen.width / 9), "7", lvlselect))
            {
                showwindow = true;
                Application.LoadLevel(10);
            }
        }
        else if (GUI.Button(new Rect(Screen.width / 9 * 5, Screen.height / 10 * 5, Screen.width / 9, Screen.width / 9), "", locked))
        {
        
        }

        if (!gamecontrol.control.level8)
        {
            if (GUI.Button(new Rect(Screen.width / 9 * 7, Screen.height / 10 * 5, Screen.width / 9, Screen.width / 9), "8", lvlselect))
            {
                showwindow = true;
                Application.LoadLevel(11);
            }
        }
        else if (GUI.Button(new Rect(Screen.width / 9 * 7, Screen.height / 10 * 5, Screen.width / 9, Screen.width / 9), "", locked))
        {
                        
        }
        // Draws a window over the whole screen in the loading style; DoMyWindow adds no controls,
        // so only the style's background and the empty title show.
        if (showwindow)
        {
            screenr = GUI.Window(0, screenr, DoMyWindow, "", loading);
        }
    }
	
    /// <summary>
    /// Callback for window id 0. It is empty, which leaves the window as a plain overlay.
    /// </summary>
    void DoMyWindow(int windowID)
    {
    }
}
