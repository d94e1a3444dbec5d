/*
 * Runs one timed multiplier at a time over the slots whose countdown texts are in
 * strt.objectmanager.timeModText. StartEffect sets mod and the duration, shows the countdown in
 * slot id, and greys out the other slots. ticEffect counts down and at zero resets mod to 1, hides
 * every countdown and restores all slots. strt must be assigned before any method runs.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Modmethod
{
    public StartManager strt;
    public int idMod;
    public bool effectStart = false;
    public float timeeffect;
    /// <summary>
    /// Multiplier currently in force; 1 means no effect is active.
    /// </summary>
    public int mod = 1;

    public void setTimemod()
    {
        for (int i = 0; i < strt.objectmanager.timeModText.Count; i++)
        {
            strt.objectmanager.timeModText[i].text = string.Empty;
            strt.objectmanager.timeModText[i].transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Expects text → container → slot, where the slot holds a Button and an Image and its first
    /// child holds another Image. Other slots fade to 40% opacity, and every button, the active one
    /// included, is disabled.
    /// </summary>
    public void closeEndMod()
    {
        for (int i = 0; i < strt.objectmanager.timeModText.Count; i++)
        {
            if (idMod != i)
            {
                Image i1 = strt.objectmanager.timeModText[i].transform.parent.parent.GetChild(0).GetComponent<Image>();
                Image i2 = strt.objectmanager.timeModText[i].transform.parent.parent.GetComponent<Image>();
                i1.color = new Color(1, 1, 1, 0.4f);
                i2.color = new Color(1, 1, 1, 0.4f);
            }
            strt.objectmanager.timeModText[i].transform.parent.parent.GetComponent<Button>().enabled = false;
        }
    }
    public void openEndMod()
    {
        for (int i = 0; i < strt.objectmanager.timeModText.Count; i++)
        {
            Image i1 = strt.objectmanager.timeModText[i].transform.parent.parent.GetChild(0).GetComponent<Image>();
            Image i2 = strt.objectmanager.timeModText[i].transform.parent.parent.GetComponent<Image>();
            i1.color = new Color(1, 1, 1, 1);
            i2.color = new Color(1, 1, 1, 1);
            strt.objectmanager.timeModText[i].transform.parent.parent.GetComponent<Button>().enabled = true;
        }
    }

    /// <summary>
    /// A t larger than the time left ends the effect on this call, with timeeffect set to 0.
    /// </summary>
    public void ticEffect(float t)
    {
        if (timeeffect > 0)
        {
            timeeffect -= t;
            strt.objectmanager.timeModText[idMod].text = strt.timeformat(timeeffect);
            if (timeeffect <= 0)
            {
                timeeffect = 0;
                effectStart = false;
                mod = 1;
                setTimemod();
                openEndMod();
            }
        }
    }

    /// <summary>
    /// Returns false and changes nothing while an effect is already running.
    /// </summary>
    public bool StartEffect(float t, int _mod, int id)
    {
        if (!effectStart)
        {
            effectStart = true;
            timeeffect = t;
            mod = _mod;
            strt.objectmanager.timeModText[id].text = strt.timeformat(timeeffect);
            strt.objectmanager.timeModText[id].transform.parent.gameObject.SetActive(true);
            idMod = id;
            closeEndMod();
            return true;
        } else return false;
    }
}
