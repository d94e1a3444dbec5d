/*
 * Runs a first-launch guide of seven pictures shown one after another. When guide is false,
 * Initialization pauses time, loads boss 0, hides every interface except AllInterface[5] and shows
 * the first picture, and each nextScreen call advances by one. After the last picture, EndGuide
 * restores time, reopens every interface, records completion through savemanager and calls
 * gmd.RequestAll and ShowBaner. When guide is already true, only those two gmd calls run.
 */
using UnityEngine;

public class NewbieManager : MonoBehaviour
{
    public StartManager strt;

    public bool guide;

    /// <summary>
    /// Starts at -1, so the first nextScreen shows patch[0].
    /// </summary>
    int nowid = -1;

    string[] patch = new string[]{"1скрин", "2скрин", "3скрин", "4скрин", "5скрин", "6скрин", "7скрин" };
    
    public void Initialization()
    {
        if(!guide)
        {
            startGuide();
        }
        else
        {
            strt.gmd.RequestAll();
            strt.gmd.ShowBaner();
        }
    }

    public void nextScreen()
    {
        nowid++;

        if (nowid < patch.Length)
        {
            strt.manager.GuideMesage("Content/скрины/" + patch[nowid]);
        }
        else
        {
            EndGuide();
        }
    }

    void startGuide()
    {
        // A time scale of 0 stops scaled-time game logic; WeaponClick uses unscaled time, so its
        // hold timer still works here.
        Time.timeScale = 0.0f;
        strt.boss.loadNowBoss(0);
        closeallwindow();
        strt.objectmanager.AllInterface[5].SetActive(true);
        nextScreen();
    }

    public void EndGuide()
    {
        Time.timeScale = 1;
        strt.manager.CloseMessage();
        openallwindow();
        strt.savemanager.endGuide();

        strt.gmd.RequestAll();
        strt.gmd.ShowBaner();
    }

    private void closeallwindow()
    {
        for (int a = 0; a < strt.objectmanager.AllInterface.Count; a++)
        {
            strt.objectmanager.AllInterface[a].SetActive(false);
        }
    }

    private void openallwindow()
    {
        for (int a = 0; a < strt.objectmanager.AllInterface.Count; a++)
        {
            strt.objectmanager.AllInterface[a].SetActive(true);
        }
    }

    private void GuideFirst()
    {

    }

}
