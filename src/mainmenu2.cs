/*
 * Draws the main menu with immediate-mode GUI and rescales two styles' fonts to the screen height
 * every frame. It shows a column of five buttons that load scenes 3, 2, 1 and 12 or open a web
 * page, plus a store link in the lower right. Vertical positions come from the attached camera's
 * pixel height.
 */
using UnityEngine;

public class mainmenu2 : MonoBehaviour
{
    public GUIStyle lvlselect;
    public GUIStyle gplayButton;
    public GUIStyle loading;
    public GUIStyle icon;
    public GUIStyle start;
    public GUIStyle inst;
    public GUIStyle freep;
    public GUIStyle garage;
    public GUIStyle moreb;
    public Texture background;
    public Texture menubackground;

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void OnGUI()
    {
        // Font sizes follow the screen height with integer division: at 1080 they are 1080 / 13 =
        // 83 and 1080 / 8 = 135.
        loading.fontSize = Screen.height/13;
        lvlselect.fontSize = Screen.height/8;
        // camera is the Camera on this GameObject. The background fills the top half of its pixel
        // height.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, camera.pixelHeight/2f ), background);
        GUI.DrawTexture(new Rect(Screen.width/100, camera.pixelHeight/30f*14f, Screen.width/24*8, camera.pixelHeight/10f*5f), menubackground);


        // The menu buttons start at 50% of the height and step by 9%, while each is 8% tall,
        // leaving a 1% gap. This puts them at 50, 59, 68, 77 and 86%.
        if (GUI.Button(new Rect(Screen.width/100*5, camera.pixelHeight/100f*50f, Screen.width/8*2, camera.pixelHeight/100f*8f), "", start))
        {
            Application.LoadLevel(3);
        }
        if (GUI.Button(new Rect(Screen.width/100*5, camera.pixelHeight/100f*59f, Screen.width/8*2, camera.pixelHeight/100f*8f), "", inst))
        {
            Application.LoadLevel(2);
        }
        if (GUI.Button(new Rect(Screen.width/100*5, camera.pixelHeight/100f*68f, Screen.width/8*2, camera.pixelHeight/100f*8f), "", garage))
        {
            Application.LoadLevel(1);
        }
        if (GUI.Button(new Rect(Screen.width/100*5, camera.pixelHeight/100f*77f, Screen.width/8*2, camera.pixelHeight/100f*8f), "", freep))
        {
            Application.LoadLevel(12);
        }
        if (GUI.Button(new Rect(Screen.width/100*5, camera.pixelHeight/100f*86f, Screen.width/8*2, camera.pixelHeight/100f*8f), "", moreb))
        {
            Application.OpenURL("http://games.example/");
        }
        if (GUI.Button(new Rect(Screen.width/8*6,camera.pixelHeight/100f*88f,Screen.width/8*2,camera.pixelHeight/100f*11f),"", gplayButton))
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        }
    }
}
