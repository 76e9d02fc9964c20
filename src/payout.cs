/*
 * Awards cash and unlocks the next level once a level is finished, which is signalled by the
 * PlayerPrefs key "payout" being 1. Update first maps the loaded scene to a level number, with
 * scenes 4 to 11 giving levels 1 to 8 as in lvlslctgui. It then pays out, clears the key and
 * destroys its own GameObject.
 */
using UnityEngine;

public class payout : MonoBehaviour
{
    public int curlvl;

    private void Start()
    {
    }

    private void Update()
    {
        // Scenes outside 4 to 11 leave curlvl at its previous value.
        if (Application.loadedLevel == 4)
        {
            curlvl = 1;
        }
        else
        {
            if (Application.loadedLevel == 5)
            {
                curlvl = 2;
            }
            else
            {
                if (Application.loadedLevel == 6)
                {
                    curlvl = 3;
                }
                else
                {
                    if (Application.loadedLevel == 7)
                    {
                        curlvl = 4;
                    }
                    else
                    {
                        if (Application.loadedLevel == 8)
                        {
                            curlvl = 5;
                        }
                        else
                        {
                            if (Application.loadedLevel == 9)
                            {
                                curlvl = 6;
                            }
                            else
                            {
                                if (Application.loadedLevel == 10)
                                {
                                    curlvl = 7;
                                }
                                else
                                {
                                    if (Application.loadedLevel == 11)
                                    {
                                        curlvl = 8;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        if (PlayerPrefs.GetInt("payout") == 1)
        {
            // The reward is the square of the level times 1000: level 3 pays 3 * 3 * 1000 = 9000,
            // and level 8 pays 64000.
            gamecontrol.control.cash = gamecontrol.control.cash + (curlvl * curlvl*1000);
            // Setting the next level's flag to false unlocks it on the level select screen. Level
            // 8 has no next level, so it only pays.
            if (curlvl == 1)
            {
                gamecontrol.control.level2 = false;
            }
            if (curlvl == 2)
            {
                gamecontrol.control.level3 = false;
            }
            if (curlvl == 3)
            {
                gamecontrol.control.level4 = false;
            }
            if (curlvl == 4)
            {
                gamecontrol.control.level5 = false;
            }
            if (curlvl == 5)
            {
                gamecontrol.control.level6 = false;
            }
            if (curlvl == 6)
            {
                gamecontrol.control.level7 = false;
            }
            if (curlvl == 7)
            {
                gamecontrol.control.level8 = false;
            }
            // Clearing the key and destroying this object make the reward run once per signal.
            PlayerPrefs.SetInt("payout", 0);
            Destroy(gameObject);
        }
    }

    private void OnDestroy()
    {
    }
}
