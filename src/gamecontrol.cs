/*
 * Keeps one object with cash, a selection and unlock flags across scene loads. The first
 * instance's Awake stores it in control and marks it DontDestroyOnLoad, and any later instance
 * destroys its own object.
 */
using UnityEngine;

public class gamecontrol : MonoBehaviour
{
    public static gamecontrol control;
    public int cash;
    public int selected;
    public bool car2 = true;
    public bool car3 = true;
    public bool car4 = true;
    public bool level2 = true;
    public bool level3 = true;
    public bool level4 = true;
    public bool level5 = true;
    public bool level6 = true;
    public bool level7 = true;
    public bool level8 = true;

    private void Awake()
    {
        if (control == null)
        {
            DontDestroyOnLoad(gameObject);
            control = this;
        }
        else if (control != this)
        {
            Destroy(gameObject);
        }
    }
}
