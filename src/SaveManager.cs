/*
 * Saves and restores game progress in PlayerPrefs through the shared StartManager reference.
 * SaveGame writes money, the current boss id, ten boss HP entries, and weapon and mod counts by
 * array position, asks each chest to save its own time, and then flushes. LoadGame reads the same
 * keys and applies each one only if it is present, sets the guide flag, and finally has the player
 * re-check its weapon in use. SaveGame does not write the noads and autoclick keys, but LoadGame
 * reads them. strt must be assigned before either call.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveManager : MonoBehaviour 
{
    public StartManager strt;

    private string check = "check";

    public string noads = "noads";

    public string autoclick = "autoclick";

    private string money = "money";

    private string hpboss = "hpboss";

    private string idboss = "idboss";

    string idnowboss = "idnowboss";

    string guide = "guide";


    /// <summary>
    /// Key order matches player.weapons indices, so weapon1 maps to weapons[0]; the list needs at
    /// least this many entries, and the same holds for idMod and player.mods.
    /// </summary>
    string[] idweapon = new string[] {"weapon1","weapon2","weapon3","weapon4","weapon5","weapon6","weapon7","weapon8","weapon9","weapon10"};

    string[] idMod = new string[] { "BoostX2", "BoostX5", "BoostX10", "BoostX20" };



    /// <summary>
    /// Boss HP keys run from hpboss0 to hpboss9, one for each index below this count.
    /// </summary>
    private int maxboss = 10;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SaveGame()
    {
        PlayerPrefs.SetInt(check, 1);
        PlayerPrefs.SetInt(money, strt.player.GetMoney());

        PlayerPrefs.SetInt(idnowboss, strt.boss.GetId());



        for (int i = 0; i < maxboss; i++)
        {
            PlayerPrefs.SetInt(hpboss + i, strt.boss.GetHp(i));
        }

        for (int i = 0; i < idweapon.Length; i++)
        {
            PlayerPrefs.SetInt(idweapon[i],strt.player.weapons[i].Count());
        }

        for (int i = 0; i < idMod.Length; i++)
        {
            PlayerPrefs.SetInt(idMod[i], strt.player.mods[i].Count());
        }


        for (int i = 0; i < strt.objectmanager.Chests.Count; i++)
        {
            strt.objectmanager.Chests[i].SaveTime();
        }


        // Save flushes to disk; without it, the values written above persist only on a normal
        // application quit.
        PlayerPrefs.Save();
        Debug.Log("Saved");
        Debug.Log("HP boss "+strt.boss.GetHp());
    }


    /// <summary>
    /// Records the guide as finished; the value reaches disk at the next PlayerPrefs.Save, such as
    /// the periodic SaveGame.
    /// </summary>
    public void endGuide()
    {
        PlayerPrefs.SetInt(guide, 1);
    }



    public void LoadGame()
    {
        int f = 0;
        // An absent key or 0 sets nwbm.guide to false; any other value, such as the 1 from
        // endGuide, sets it to true.
        if (PlayerPrefs.HasKey(guide))
        {
            f = PlayerPrefs.GetInt(guide);
            if (f == 0)
            {
                strt.nwbm.guide = false;
            }
            else
            {
                strt.nwbm.guide = true;
            }
        }
        else
        {
            strt.nwbm.guide = false;
        }

       


        if (PlayerPrefs.HasKey(money))
        {
            strt.player.SetMoney(PlayerPrefs.GetInt(money));
        }

        



        for (int i = 0; i < maxboss; i++)
        {
            // Each boss HP is loaded by index and only when its key exists, so on a first run the
            // boss keeps the values it already has.
            if (PlayerPrefs.HasKey(hpboss + i))
            {
                strt.boss.LoadBoss(i, PlayerPrefs.GetInt(hpboss + i));
                Debug.Log(PlayerPrefs.GetInt(hpboss + i));
            }
        }

        if (PlayerPrefs.HasKey(idnowboss))
        {
            strt.boss.loadNowBoss(PlayerPrefs.GetInt(idnowboss));
        }



        for (int i = 0; i < idweapon.Length; i++)
        {
            if (PlayerPrefs.HasKey(idweapon[i]))
            {
                strt.player.weapons[i].SetCount(PlayerPrefs.GetInt(idweapon[i]));
            }
        }

        for (int i = 0; i < idMod.Length; i++)
        {
            if (PlayerPrefs.HasKey(idMod[i]))
            {
                strt.player.mods[i].SetCount(PlayerPrefs.GetInt(idMod[i]));
            }
        }

        if (PlayerPrefs.HasKey(noads))
        {
            int s = PlayerPrefs.GetInt(noads);
            Debug.Log("NOADS + = " + s);
            // Any stored value of 1 or more enables the option; 0 or a negative value disables it.
            if (s >= 1)
            {
                strt.player.setnoads(true);
            }
            else
            {
                strt.player.setnoads(false);
            }
        }


        if (PlayerPrefs.HasKey(autoclick))
        {
            int s = PlayerPrefs.GetInt(autoclick);
            Debug.Log("auto + = " + s);
            if (s >= 1)
            {
                strt.player.setautoclick(true);
            }
            else
            {
                strt.player.setautoclick(false);
            }
        }



        // Called last, once weapon and mod counts have been restored.
        strt.player.CheckOnUseWeapon();
       

        Debug.Log("Load");
        Debug.Log("HP boss 2  = "+PlayerPrefs.GetInt(hpboss));
    }
}
