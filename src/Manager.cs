/*
 * Routes the game's button and touch actions to the player, the boss and the scene objects, all
 * reached through the shared StartManager reference strt. A boss click hits for the player's base
 * attack times the current modifier, and every fifth click pays that modifier as money. Weapon and
 * mod buttons spend stock, then start a weapon animation or a timed effect. Buying a weapon takes
 * two calls: StartBuyWeapon stores the chosen index in nowbuyweapon and fills the buy dialog, and
 * BuyWeapon later reads that index, so it relies on a StartBuyWeapon call before it. All dialogs
 * share one container whose child 0 is shown together with the chosen panel, and chest rewards are
 * laid out as a grid of at most five items per row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Manager : MonoBehaviour
{
    public StartManager strt;

    private float damage;
    /// <summary>
    /// Chest whose dialog OpenChest showed most recently.
    /// </summary>
    public Chest now;
    /// <summary>
    /// Index into strt.player.weapons written by StartBuyWeapon and read by BuyWeapon and by
    /// Player.CheckOnBuyWeapon through getNowBuyWeapon; it is 0 until the first StartBuyWeapon.
    /// </summary>
    int nowbuyweapon;

    /// <summary>
    /// Boss clicks since the last click payout; it returns to 0 after each payout.
    /// </summary>
    private float clicks = 0;

    void Start()
    {

    }

    void Update()
    {

    }

    public int getNowBuyWeapon()
    {
        return nowbuyweapon;
    }

    public void ClickBoss()
    {
        // The hit is Attack() (the player's base 1.0) times mdt.mod, so with mod 2 every click
        // hits for 2.
        strt.boss.Hit(strt.player.Attack()*strt.mdt.mod,1);
        clicks++;
        // With mod 2, clicks 5, 10, 15 and so on each pay 2 money and start a floating pay number.
        if(clicks>=5)
        {
            strt.player.addClickMoney(strt.mdt.mod,1);
            clicks = 0;
        }
    }

    public void ChangeBoss(int id)
    {
        // The boss cannot change while any child of parentWeaponsAnima is active, that is, while a
        // weapon animation is still showing.
        for (int a = 0; a < strt.objectmanager.parentWeaponsAnima.childCount; a++)
        {
            if(strt.objectmanager.parentWeaponsAnima.GetChild(a).gameObject.activeSelf)
            {
                return;
            }
        }
        // Only ids up to boss.openid load; a larger id does nothing.
        if(strt.boss.openid>= id)
        strt.boss.loadNowBoss(id);
    }

    
    /// <summary>
    /// Called from WeaponAnimationEvent.Damage and applies the weapon's own Damage() to the boss.
    /// </summary>
    public void DmgWeapon(int id)
    {
        strt.boss.HitWeapon(strt.player.weapons[id].Damage(), 2);
        strt.touch.WeaponDamage();
        Debug.Log("attack");
    }

    public void UseWeapon(int id)
    {
        Debug.Log(1 + " / " + id);
        // Use() is reached only when the id indexes WeaponsAnima, the boss is alive and that
        // weapon's animation object is inactive. So stock is spent only when the animation can
        // start, and a weapon cannot fire again until WeaponAnimationEvent.End hides it.
        if (id < strt.objectmanager.WeaponsAnima.Count && !strt.boss.GetDead())
        {
            Debug.Log(2 + " / " + id);
            if (!strt.objectmanager.WeaponsAnima[id].activeSelf)
            {
                Debug.Log(3 + " / " + id);
                if (strt.player.weapons[id].Use())
                {
                    Debug.Log(4 + " / " + id);
                    strt.player.SetCountWeaponToText(id);
                    Debug.Log(strt.boss.getPosWeapon(id));
                    // The animation is moved to the spot the boss gives for this weapon before it
                    // is shown, so it never appears at its old position.
                    strt.objectmanager.WeaponsAnima[id].transform.localPosition = strt.boss.getPosWeapon(id);
                    strt.objectmanager.WeaponsAnima[id].SetActive(true);
                }
            }
        }
    }

    public void UseMod(int id)
    {
        // Use() decides whether the mod fires; on success the count text is refreshed and
        // StartEffect gets the mod's duration, effect and index.
        if (strt.player.mods[id].Use())
        {
            strt.soundm.SoundTap();
            strt.player.SetCountModToText(id);
            strt.StartEffect(strt.player.mods[id].Time(), strt.player.mods[id].Efect(), id);
        }
    }

    /// <summary>
    /// In each Vector2, x is an index into the player's mods or weapons and y is the count shown on
    /// the tile; both are truncated to int.
    /// </summary>
    public void GenerateRewardChest(List<Vector2> weapon,List<Vector2> mod)
    {
        for (int a = 0; a < strt.objectmanager.ParentItem.childCount; a++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the child indices
            // stay the same while this loop runs.
            Destroy(strt.objectmanager.ParentItem.GetChild(a).gameObject);
        }

        int maxObjectinLine = 5;
        List<GameObject> item = new List<GameObject>();
        // Tile width and height; with the 20 gap added, each column step is 190 and each row step
        // is 200.
        float size = 170;
        float size2 = 180;

        float xst = 0, yst = 0;
        int itemCount=weapon.Count+mod.Count;

        // Rows are the ceiling of itemCount / 5; with 7 items that is 2 rows, holding 5 and 2.
        int lines = itemCount / maxObjectinLine;

        if (itemCount - (itemCount / maxObjectinLine) * maxObjectinLine != 0)
        {
            lines++;
        }

        // Number of tiles in the row being placed, starting with the first row: 5, or fewer when
        // there are fewer items.
        int count;
        if (itemCount >= maxObjectinLine)
        {
            count = maxObjectinLine;
        }
        else
        {
            count = itemCount;
        }

        // Mods are added before weapons, so mods take the first grid slots.
        for (int a=0;a<mod.Count;a++)
        {
            item.Add(Instantiate(strt.objectmanager.PrefabItemMod));
            item[item.Count - 1].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(strt.player.mods[(int)mod[a].x].PatchImage());
            item[item.Count - 1].GetComponentInChildren<Text>().text = ((int)mod[a].y).ToString();
            item[item.Count - 1].transform.parent = strt.objectmanager.ParentItem;
            // Setting transform.parent keeps the world scale, so the local scale is reset to 1 to
            // match the parent's.
            item[item.Count - 1].transform.localScale = new Vector3(1, 1, 1);
        }

        for (int a=0;a<weapon.Count;a++)
        {
            item.Add(Instantiate(strt.objectmanager.PrefabItemWeapon));
            item[item.Count - 1].GetComponent<Image>().sprite =  Resources.Load<Sprite>("Content/UI/оружиефон");
            item[item.Count - 1].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load<Sprite>(strt.player.weapons[(int)weapon[a].x].PatchImage());
            item[item.Count - 1].GetComponentInChildren<Text>().text = ((int)weapon[a].y).ToString();
            item[item.Count - 1].transform.parent = strt.objectmanager.ParentItem;
            item[item.Count - 1].transform.localScale = new Vector3(1, 1, 1);
        }

        // Top row height is lines × 100; with 2 rows the rows sit at y 200 and 0, and with 1 row
        // at y 100.
        yst = (lines - 1) * (size2 + 20) / 2 + (size2 + 20) / 2;
        // The row is centred on x 0: for 5 tiles xst is -(475 - 95) = -380, giving -380, -190, 0,
        // 190 and 380; for 2 tiles it gives -95 and 95.
        xst = (-((size + 20) * count / 2 - (size + 20) / 2));

        for (int a = 0; a < lines; a++)
        {
            for (int b = 0; b < count; b++)
            {
                item[a * maxObjectinLine + b].transform.localPosition = new Vector3(xst, yst, 0);
                xst += (size + 20);
            }

            yst -= size2 + 20;

            // The remaining items are itemCount minus the full rows before this one and this row's
            // count. With 7 items, row 0 leaves 7 - 5 = 2 for row 1, and row 1 leaves 0, which
            // ends the layout.
            if ((itemCount - (a * maxObjectinLine + count)) >= maxObjectinLine)
            {
                count = maxObjectinLine;
            }
            else
            {
                count = itemCount - (a * maxObjectinLine + count);
            }
            xst = (-((size + 20) * count / 2 - (size + 20) / 2));
        }

        // Shows the reward panel (child 3), then refreshes every weapon count and button state.
        OpenMessage(3);
        strt.player.SetCountWeaponToText();
    }

    /// <summary>
    /// Hides every panel, then shows child 0 and the requested child; id 0 shows child 0 alone.
    /// This file uses ids 1 (chest), 2 (buy), 3 (reward) and 6 (guide picture).
    /// </summary>
    public void OpenMessage(int id)
    {
        Transform parent = strt.objectmanager.MessageBase.transform;
        for (int a = 0; a < parent.childCount; a++)
        {
            parent.GetChild(a).gameObject.SetActive(false);
        }
        parent.GetChild(0).gameObject.SetActive(true);
        parent.GetChild(id).gameObject.SetActive(true);
    }

    /// <summary>
    /// Unlike OpenMessage, this also hides child 0, so nothing in the container stays visible.
    /// </summary>
    public void CloseMessage()
    {
        Transform parent = strt.objectmanager.MessageBase.transform;
        for (int a = 0; a < parent.childCount; a++)
        {
            parent.GetChild(a).gameObject.SetActive(false);
        }
    }

    public void ShowVideoReward()
    {
        strt.gmd.ShowChestReward();
    }

    /// <summary>
    /// patch is a Resources path to the picture shown on guideScreen.
    /// </summary>
    public void GuideMesage(string patch)
    {
        OpenMessage(6);
        strt.objectmanager.guideScreen.sprite=Resources.Load<Sprite>(patch);
    }

    /// <summary>
    /// Fills buyMesage by fixed child index: 2 picture, 3 name, 4 description, 6 total damage, 9
    /// cost, and moves children 7 and 10. The dialog's child order must match these indices.
    /// </summary>
    public void StartBuyWeapon(int id)
    {
        nowbuyweapon = id;
        strt.objectmanager.buyMesage.transform.GetChild(2).GetComponent<Image>().sprite = Resources.Load<Sprite>(strt.player.weapons[id].PatchImage());
        strt.objectmanager.buyMesage.transform.GetChild(3).GetComponent<Text>().text = strt.player.weapons[id].Name();
        strt.objectmanager.buyMesage.transform.GetChild(4).GetComponent<Text>().text = strt.player.weapons[id].Description();
        // Total damage shown is damage per shot times ammo; for example, 5 × 3 shows 15.
        strt.objectmanager.buyMesage.transform.GetChild(6).GetComponent<Text>().text = strt.MoneyFormat(strt.player.weapons[id].Damage()* strt.player.weapons[id].Ammo());
        strt.objectmanager.buyMesage.transform.GetChild(9).GetComponent<Text>().text = strt.MoneyFormat(strt.player.weapons[id].getCost());
        strt.objectmanager.buyMesage.transform.GetChild(7).transform.localPosition = strt.player.weapons[id].GetSword();
        strt.objectmanager.buyMesage.transform.GetChild(10).transform.localPosition = strt.player.weapons[id].GetDollar();
        OpenMessage(2);
    }

    public void BuyWeapon(int count)
    {
        // With a cost of 50 and count 10 the charge is 500. CheckOnBuyWeapon enables buttons 0 to
        // 2 against 1, 10 and 100 times the cost.
        int cost = count * strt.player.weapons[nowbuyweapon].getCost();
        // BuyItem deducts only when the balance covers the cost; otherwise nothing changes.
        if(strt.player.BuyItem(cost))
        {
            strt.soundm.SoundBuy();
            strt.player.weapons[nowbuyweapon].AddWeapon(count);
            strt.player.SetCountWeaponToText(nowbuyweapon);
            // Re-checks the three buy buttons against the lowered balance.
            strt.player.CheckOnBuyWeapon();
        }
        else
        {

        }
    }

    public void OpenChest(string patchImg, string name, bool open , Chest ch)
    {
        // Kept so the chest shown in the dialog can be found later.
        now = ch;
        strt.objectmanager.message1Chest.sprite = Resources.Load<Sprite>(patchImg);
        strt.objectmanager.message1Name.text = name;
        // Each path clears the listeners of the buttons it sets before adding its own; the Close
        // that the scene itself gives message1Exit stays.
        if(open)
        {
            strt.objectmanager.message1Open.onClick.RemoveAllListeners();
            strt.objectmanager.message1Open.gameObject.SetActive(true);
            strt.objectmanager.message1Rvideo.gameObject.SetActive(false);
            strt.objectmanager.message1TimeToOpen.gameObject.SetActive(false);
            strt.objectmanager.message1Open.onClick.AddListener(ch.Close);
            strt.objectmanager.message1Open.onClick.AddListener(ch.Openchest);
        }
        else
        {
            // A chest that is not open gets the text under message1TimeToOpen from SetOpen, and
            // the dialog offers the video button and the exit.
            ch.SetOpen(strt.objectmanager.message1TimeToOpen.transform.GetChild(0).GetComponent<Text>(), true);
            strt.objectmanager.message1Rvideo.onClick.RemoveAllListeners();
            strt.objectmanager.message1TimeToOpen.onClick.RemoveAllListeners();
            strt.objectmanager.message1Exit.onClick.RemoveAllListeners();
            strt.objectmanager.message1Rvideo.onClick.AddListener(ch.VideoRevard);
            strt.objectmanager.message1Exit.onClick.AddListener(ch.Close);
            strt.objectmanager.message1Open.gameObject.SetActive(false);
            strt.objectmanager.message1Rvideo.gameObject.SetActive(true);
            strt.objectmanager.message1TimeToOpen.gameObject.SetActive(true);
        }

        OpenMessage(1);
    }

    /// <summary>
    /// Each pack adds a fixed amount through Addmoney, which refreshes the text and buttons, then
    /// saves.
    /// </summary>
    public void Purchase5k()
    {
        strt.player.Addmoney(5000);
        save();
    }
    public void Purchase25k()
    {
        strt.player.Addmoney(25000);
        save();
    }
    public void Purchase100k()
    {
        strt.player.Addmoney(100000);
        save();
    }
    public void Purchase500k()
    {
        strt.player.Addmoney(500000);
        save();
    }
    public void Purchase2500k()
    {
        strt.player.Addmoney(2500000);
        save();
    }

    public void Purchaseautoclick()
    {
        strt.player.setautoclick(true);
        // The flag is written to PlayerPrefs as 1 under the key held in savemanager.autoclick
        // before the game is saved.
        PlayerPrefs.SetInt(strt.savemanager.autoclick, 1);
        strt.savemanager.SaveGame();
    }

    public void Purchasenoads()
    {
        strt.player.setnoads(true);
        PlayerPrefs.SetInt(strt.savemanager.noads, 1);
        strt.savemanager.SaveGame();
    }

    public void save()
    {
        strt.savemanager.SaveGame();
    }

    public void Cheat()
    {
    }


}
