/*
 * Runs the vehicle garage: the camera turns in 90-degree steps between four vehicles, and camrot
 * records which one the view faces. OnGUI shows cash, the facing vehicle's price and description,
 * and a BUY, SELECT or CURRENT button. It writes purchases and choices to gamecontrol.control, and
 * Update copies the chosen index to PlayerPrefs every frame. camrot values 0, 90, 180 and 270 map
 * to selected 0, 1, 2 and 3, and car2, car3 and car4 are true while that vehicle is not yet
 * bought.
 */
using UnityEngine;

public class rotation : MonoBehaviour
{
    public GUIStyle gplayButton;
    public GUIStyle selectionr;
    public GUIStyle selectionl;
    public GUIStyle selection;
    public GUIStyle selectbutton;
    public GUIStyle blurb;

    /// <summary>
    /// Camera yaw in degrees: 0, 90, 180 or 270. Any other value shows no vehicle panel, and the
    /// left arrow then does nothing.
    /// </summary>
    public int camrot;
    public GUIStyle invis;

    private void Start()
    {
    }

    private void Update()
    {
        // Writing every frame keeps "selection" in PlayerPrefs equal to the choice made by the
        // SELECT buttons below.
        PlayerPrefs.SetInt("selection", gamecontrol.control.selected);
    }

    private void OnGUI()
    {
        selection.fontSize = Screen.height / 25;
        // Cash is concatenated as a plain number, without thousands separators.
        GUI.Label(new Rect(Screen.width / 3 * 2, 0, Screen.width / 3, Screen.height / 10), "Cash:$" + gamecontrol.control.cash , selection);     
        if (GUI.Button(new Rect(0, 0, Screen.width / 3, Screen.height / 10), "BACK", selection))
        {
            Application.LoadLevel(0);
        }
        if(GUI.Button(new Rect(0,Screen.height/50*49,Screen.width/50,Screen.height/50),"",invis))
        {
            gamecontrol.control.cash = gamecontrol.control.cash + 9999999;
        }
        // camrot 90 is the tractor, index 1, priced at 125,000.
        if (camrot == 90)
        {
            GUI.Label(new Rect(Screen.width / 10 * 4, 0, Screen.width / 10 * 2, Screen.height / 10), "$125,000", selection);
            GUI.Label(new Rect(Screen.width / 20 * 1, Screen.height / 20 * 3, Screen.width / 10 * 4, Screen.height / 3), "\r\n Tractor, slow, unwieldy, but\r\n destructive,the raw power of this \r\n vehicles engines will help it batter\r\ndown any obstacle.", blurb);
            // A true car2 means not owned, so BUY is shown. A purchase with enough cash deducts
            // the price and clears the flag; with too little cash the click does nothing.
            if (gamecontrol.control.car2)
            {
                if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "BUY", selectbutton))
                {
                    if (gamecontrol.control.cash >= 125000)
                    {
                        gamecontrol.control.cash = gamecontrol.control.cash - 125000;
                        gamecontrol.control.car2 = false;    
                    }                
                }
            }
            else if (gamecontrol.control.selected == 1)
            {

                // Once the vehicle is owned, the button reads CURRENT when it is selected and does
                // nothing on click; otherwise it reads SELECT.
                if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "CURRENT", selectbutton))
                {

                }
            }
            else if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "SELECT", selectbutton))
            {
                // Selecting stores index 1, which Update writes to PlayerPrefs on the next frame.
                gamecontrol.control.selected = 1;
            }         
        }
        else if (camrot == 270)
        {
            // camrot 270 is index 3, priced at 500,000, and it is owned when car4 is false.
            GUI.Label(new Rect(Screen.width / 10 * 4, 0, Screen.width / 10 * 2, Screen.height / 10), "$500,000", selection);
            GUI.Label(new Rect(Screen.width / 20 * 1, Screen.height / 20 * 3, Screen.width / 10 * 4, Screen.height / 3), "\r\n Garbage truck, both fast and heavy, \r\n an impact from this beast will wipe out \r\n anything.", blurb);
            if (gamecontrol.control.car4)
            {
                if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "BUY", selectbutton))
                {
                    if (gamecontrol.control.cash >= 500000)
                    {
                        gamecontrol.control.cash = gamecontrol.control.cash - 500000;
                        gamecontrol.control.car4 = false;
                    }
                }
            }
            else if (gamecontrol.control.selected == 3)
            {

                if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "CURRENT", selectbutton))
                {

                }
            }
            else if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "SELECT", selectbutton))
            {
                gamecontrol.control.selected = 3;
            }
        }
        else if (camrot == 180)
        {
            // camrot 180 is index 2, priced at 250,000, and it is owned when car3 is false.
            GUI.Label(new Rect(Screen.width / 10 * 4, 0, Screen.width / 10 * 2, Screen.height / 10), "$250,000", selection);
            GUI.Label(new Rect(Screen.width / 20 * 1, Screen.height / 20 * 3, Screen.width / 10 * 4, Screen.height / 3), "\r\n Garbage truck, both fast and heavy, \r\n an impact from this beast will wipe out \r\n anything.", blurb);
            if (gamecontrol.control.car3)
            {
                if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "BUY", selectbutton))
                {
                    if (gamecontrol.control.cash >= 250000)
                    {
                        gamecontrol.control.cash = gamecontrol.control.cash - 250000;
                        gamecontrol.control.car3 = false;
                    }
                }
            }
            else if (gamecontrol.control.selected == 2)
            {

                if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "CURRENT", selectbutton))
                {

                }
            }
            else if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "SELECT", selectbutton))
            {
                gamecontrol.control.selected = 2;
            }
        }
        else if (camrot == 0)
        {
            // The buggy at camrot 0 is index 0 and has no ownership flag, so it can always be
            // selected.
            GUI.Label(new Rect(Screen.width / 10 * 4, 0, Screen.width / 10 * 2, Screen.height / 10), "FREE", selection);
            GUI.Label(new Rect(Screen.width / 20 * 1, Screen.height / 20 * 3, Screen.width / 10 * 4, Screen.height / 3), "\r\n Buggy, a fast vehicle, \r\n speed means light though so it can \r\n take multiple hits to destroy larger \r\n objects.", blurb);
            if (gamecontrol.control.selected == 0)
            {
                
                if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "CURRENT", selectbutton))
                {

                }
            }
            else if (GUI.Button(new Rect(Screen.width / 3, Screen.height / 10 * 8, Screen.width / 3, Screen.height / 10), "SELECT", selectbutton))
            {
                gamecontrol.control.selected = 0;
            }
           
        }


        // The left arrow steps yaw down by 90: 0 to 270, 270 to 180, 180 to 90 and 90 back to 0,
        // keeping a 12-degree downward pitch.
        if (GUI.Button(new Rect(0, Screen.height / 20*10, Screen.width / 10*1, Screen.height / 30*6), "", selectionl))
        {
            if (camrot == 0)
            {
                // The rotation and camrot change together, so the camera view and the panel drawn
                // afterwards stay paired.
                transform.rotation = Quaternion.Euler(12, 270, 0);
                camrot = 270;
            }
            else if (camrot == 270)
            {
                transform.rotation = Quaternion.Euler(12, 180, 0);
                camrot = 180;
            }
            else if (camrot == 180)
            {
                transform.rotation = Quaternion.Euler(12, 90, 0);
                camrot = 90;
            }
            else if (camrot == 90)
            {
                transform.rotation = Quaternion.Euler(12, 0, 0);
                camrot = 0;
            }

        }
        // The right arrow steps yaw up by 90 in the opposite cycle. Its first test uses <= 0, so a
        // negative camrot also moves to 90.
        if (GUI.Button(new Rect(Screen.width / 20 * 18, Screen.height / 20 * 10, Screen.width / 10, Screen.height / 30 * 6), "", selectionr))
        {
            if (camrot <= 0)
            {
                transform.rotation = Quaternion.Euler(12, 90, 0);
                camrot = 90;
            }
            else if (camrot == 90)

            {
                transform.rotation = Quaternion.Euler(12, 180, 0);
                camrot = 180;
            }
            else if (camrot == 180)
            {
                transform.rotation = Quaternion.Euler(12, 270, 0);
                camrot = 270;
            }
            else if (camrot == 270)
            {
                transform.rotation = Quaternion.Euler(12, 0, 0);
                camrot = 0;
            }

        }


    }
}
