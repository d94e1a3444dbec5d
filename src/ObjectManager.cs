/*
 * Holds scene references for other components and keeps two pools of floating text objects, one
 * for damage numbers and one for payment numbers. initialize must run before any pool call,
 * because it creates the lists and ten inactive instances of each prefab. Checkfreedmg and
 * Checkfreepay return the first inactive instance, or grow that pool by one when all are active.
 * The object they return is still inactive. SetCountMod and SetCountWeapon write a count into the
 * text at the given index, which follows Player's mods and weapons order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ObjectManager : MonoBehaviour
{
    public GameObject BackgroundBlack;

    public Canvas canvas;

    public MoveWeapon moveweapon;
    public MoveWeapon moveboss;

    public GameObject DmgTextPrefab, PayTextPrefab;
    /// <summary>
    /// An active object in either pool counts as in use; an inactive one is free.
    /// </summary>
    List<GameObject> dmgpull, paypull;

    public GameObject startPulldmg, startPullpay;

    public List<Text> timeModText;
    public List<Chest> Chests;

    public GameObject PrefabItemMod;
    public GameObject PrefabItemWeapon;
    public Transform ParentItem;

    public GameObject MessageBase;
    /// <summary>
    /// Indices match the order of Player.mods and Player.weapons.
    /// </summary>
    public List<Text> modsCountText;
    public List<Text> weaponsCountText;

    public GameObject buyMesage;
    public Image message1Chest;
    public Text message1Name;
    public Button message1Rvideo,message1TimeToOpen,message1Open, message1Exit;

    public List<GameObject> WeaponsAnima;
    public List<Button> buttBuyWeapon;

    public List<Image> picBoss;
    public Image Rip;
    public Text RipText;

    public Transform parentWeaponsAnima;

    public GameObject prefabAcidim;

    public Transform PullParticles;

    public Image music, sound;

    /// <summary>
    /// NewbieManager hides or shows every entry here when the guide starts and ends.
    /// </summary>
    public List<GameObject> AllInterface;

    public Text txtGuide;
    public Image arrowguide;

    public Button shopnoads,shopnoads2,shopautoclick;

    public Image guideScreen;

    public void initialize()
    {
        dmgpull = new List<GameObject>();
        paypull = new List<GameObject>();

        CreatePulls();
    }

    public void CreatePulls()
    {
        for(int a=0;a<10;a++)
        {
            dmgpull.Add(Instantiate(DmgTextPrefab));
            dmgpull[a].transform.SetParent(startPulldmg.transform);
            dmgpull[a].SetActive(false);

            paypull.Add(Instantiate(PayTextPrefab));
            paypull[a].transform.SetParent(startPullpay.transform);
            paypull[a].SetActive(false);
        }
    }

    public GameObject Checkfreedmg()
    {
        for(int a=0;a<dmgpull.Count;a++)
        {
            if(!dmgpull[a].activeSelf)
            {
                return dmgpull[a];
            }
        }

        // The new instance gets the same parent and inactive state as those from CreatePulls, so
        // callers cannot tell it from a free one.
        dmgpull.Add(Instantiate(DmgTextPrefab));
        dmgpull[dmgpull.Count - 1].transform.SetParent(startPulldmg.transform);
        dmgpull[dmgpull.Count - 1].SetActive(false);
        return dmgpull[dmgpull.Count - 1];
        
    }

    public GameObject Checkfreepay()
    {
        for (int a = 0; a < paypull.Count; a++)
        {
            if (!paypull[a].activeSelf)
            {
                return paypull[a];
            }
        }

        paypull.Add(Instantiate(PayTextPrefab));
        paypull[paypull.Count - 1].transform.SetParent(startPullpay.transform);
        paypull[paypull.Count - 1].SetActive(false);
        return paypull[paypull.Count - 1];

    }

    public void SetCountMod(int id, int count)
    {
        modsCountText[id].text = count.ToString();
    }
    public void SetCountWeapon(int id, int count)
    {
        weaponsCountText[id].text = count.ToString();
    }
}
