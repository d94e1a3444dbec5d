/*
 * Holds the player's money, ten weapons and four mods, and keeps the money text and shop buttons
 * in step with them. Initialize must run first: it fills both lists in a fixed order, and Manager,
 * the ObjectManager count texts and chest rewards all use those indices. Every money change goes
 * through Addmoney, which updates the text and re-runs checkBuy to grey out weapon tiles the
 * player neither owns nor can afford. CheckOnBuyWeapon enables the buy dialog's three buttons for
 * the weapon index Manager holds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player : MonoBehaviour
{
    public StartManager strt;

    public Text Money;
    public int money;
    public List<Weapon> weapons;
    public List<Mod> mods;
    private float basicDamag = 1.0f;

    public float damage;

    /// <summary>
    /// The setters copy these flags to touch and gmd. They disable the shop buttons only when the
    /// flag is true and never turn them back on.
    /// </summary>
    private bool autoclick=false;
    private bool noads=false;

    public void Initialize()
    {
        weapons = new List<Weapon>();

        weapons.Add(new Weapon.Brick());
        weapons.Add(new Weapon.Axe());
        weapons.Add(new Weapon.Revolver());
        weapons.Add(new Weapon.Acid());
        weapons.Add(new Weapon.Electric());
        weapons.Add(new Weapon.AK());
        weapons.Add(new Weapon.Grenade());
        weapons.Add(new Weapon.Rocket());
        weapons.Add(new Weapon.TNT());
        weapons.Add(new Weapon.Nuclear());

        mods = new List<Mod>();

        mods.Add(new Mod.X2());
        mods.Add(new Mod.X5());
        mods.Add(new Mod.X10());
        mods.Add(new Mod.X20());

        autoclick = false;
        noads = false;
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void setautoclick(bool b)
    {
        autoclick = b;
        strt.touch.autocklick = b;
        if (autoclick)
            strt.objectmanager.shopautoclick.interactable = false;
    }

    public void setnoads(bool b)
    {
        noads = b;
        strt.gmd.noads = b;
        if (noads)
        {
            strt.objectmanager.shopnoads.interactable = false;
            strt.objectmanager.shopnoads2.interactable = false;
        }
    }

    public void Addmoney(int m)
    {
        money += m;
        Money.text = money.ToString();

        // Runs on every change, including the deduction made by BuyItem.
        checkBuy();
    }

    public int GetMoney()
    {
        return money;
    }

    /// <summary>
    /// Paying exactly the balance is allowed and leaves 0.
    /// </summary>
    public bool BuyItem(int cost)
    {
        if (money >= cost)
        {
            Addmoney(-cost);
            return true;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Zeroes the balance first, so Addmoney shows m and refreshes the weapon tiles; the buy dialog
    /// buttons are then rechecked too.
    /// </summary>
    public void SetMoney(int m)
    {
        money = 0;
        Addmoney(m);

        CheckOnBuyWeapon();
    }

    public float Attack()
    {
        return basicDamag;
    }

    public void addClickMoney(int m,float size)
    {
        Addmoney(m);
        // Random.Range with ints excludes the maximum, so each offset axis runs from -1.0 to 1.0
        // in steps of 0.001.
        strt.objectmanager.Checkfreepay().GetComponent<DamageBossText>().StartPay(m, size, new Vector2(Random.Range(-1000, 1001) / 1000.0f, Random.Range(-1000, 1001) / 1000.0f));
    }

    public void SetCountModToText()
    {
        for (int a = 0; a < mods.Count; a++)
        {
            strt.objectmanager.SetCountMod(a, mods[a].Count());
        }
    }

    public void SetCountModToText(int id)
    {
        strt.objectmanager.SetCountMod(id, mods[id].Count());
    }

    public void SetCountWeaponToText()
    {
        for (int a = 0; a < weapons.Count; a++)
        {
            strt.objectmanager.SetCountWeapon(a, weapons[a].Count());
        }
        checkBuy();
    }

    public void SetCountWeaponToText(int id)
    {
        strt.objectmanager.SetCountWeapon(id, weapons[id].Count());
        checkBuy();
    }

    /// <summary>
    /// x selects the mod and y is how many to add, both truncated to int.
    /// </summary>
    public void GetRewardChestMod(List<Vector2> l)
    {
        for(int a = 0; a < l.Count; a++)
        {
            mods[(int)l[a].x].AddMod((int)l[a].y);
        }

        SetCountModToText();
    }

    public void GetRewardChestWeapon(List<Vector2> l)
    {
        for (int a = 0; a < l.Count; a++)
        {
            weapons[(int)l[a].x].AddWeapon((int)l[a].y);
        }

        SetCountWeaponToText();
    }

    public void CheckOnUseWeapon()
    {
        checkBuy();
    }

    private void checkBuy()
    {
        for (int a = 0; a < weapons.Count; a++)
        {
            // A tile stays enabled when the weapon is in stock or affordable. With a cost of 100
            // and money 50, a count of 0 disables it and a count of 1 keeps it enabled.
            if (weapons[a].getCost() > money && weapons[a].Count() <= 0)
            {
                strt.objectmanager.weaponsCountText[a].transform.parent.GetComponent<WeaponClick>().Interactable(false);
            }
            else
            {
                strt.objectmanager.weaponsCountText[a].transform.parent.GetComponent<WeaponClick>().Interactable(true);
            }
        }
    }

    public void CheckOnBuyWeapon()
    {
        int id = strt.manager.getNowBuyWeapon();

        // With a cost of 50 and money 600, buttons 0 (50) and 1 (500) are enabled and button 2
        // (5000) is not.
        if (weapons[id].getCost() > money)
        {
            strt.objectmanager.buttBuyWeapon[0].interactable = false;
        }
        else
        {
            strt.objectmanager.buttBuyWeapon[0].interactable = true;
        }

        if ((weapons[id].getCost()) * 10 > money)
        {
            strt.objectmanager.buttBuyWeapon[1].interactable = false;
        }
        else
        {
            strt.objectmanager.buttBuyWeapon[1].interactable = true;
        }

        if ((weapons[id].getCost()) * 100 > money)
        {
            strt.objectmanager.buttBuyWeapon[2].interactable = false;
        }
        else
        {
            strt.objectmanager.buttBuyWeapon[2].interactable = true;
        }
    }
}
