/*
 * Runs a timed reward chest. It rolls a wood, iron or gold tier at random and saves the tier,
 * remaining seconds and a timestamp to PlayerPrefs under keys built from chid. On the next
 * Initialize it restores the chest and deducts the time spent away. TicSec counts down once per
 * second and Tic animates the arrow every frame once the chest is ready. Openchest then grants
 * weighted weapon and mod drops and rolls a new chest. Initialize must run first, since nearly
 * every method goes through strt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;

public class Chest : MonoBehaviour, IPointerDownHandler, IPointerUpHandler

{
    /// <summary>
    /// Assigned only in Initialize; TicSec, ChestIni, loadtime, save and GiveDropChest all
    /// dereference it.
    /// </summary>
    private StartManager strt;
    /// <summary>
    /// Prefix for all PlayerPrefs keys of this chest: chid holds the tier name, chid+"Time" the
    /// remaining seconds and chid+"TimeNow" the save timestamp.
    /// </summary>
    public string chid;
    public TypeChest tpc;
    public float OpenTime;
	public DateTime NowTime;
    private string patchImg;
    private string nameChest;
    /// <summary>
    /// Set when the countdown reaches zero; it keeps TicSec from calling ChestDone twice and gates
    /// Openchest and the arrow animation in Tic.
    /// </summary>
    private bool open = false;
    public GameObject Lightgm;
    public GameObject Arrow;
    public Image chestimg;
    public Text texttime;
    /// <summary>
    /// y is the arrow's accumulated offset from where the animation began, and vector its direction
    /// (+1 or -1); only Tic uses them.
    /// </summary>
    private float y;
    private float vector = 1f;
    private int idweapon;
    private int idmod;
    /// <summary>
    /// Relative tier weights shared by CreateChest and CheckChanseDropTest.
    /// </summary>
    private float wood = 16f;
    private float iron = 8f;
    private float gold = 4f;
    private float ArrowDistance = 100;
    /// <summary>
    /// With these values GiveDropChest rolls 1..3 per drop: 1 or 2 gives a weapon and 3 a mod, so
    /// two drops in three are weapons.
    /// </summary>
    private int chWeapon = 2;
    private int chMod = 1;
    private int countDrop = 1;
    private Text time2;
    private bool op;
    private string TimeNow = "TimeNow";


    /// <summary>
    /// Binds a second text that mirrors the countdown while b is true; TicSec copies into it and
    /// ChestDone opens the message only while it is bound.
    /// </summary>
    public void SetOpen(Text t, bool b)
    {
        time2 = t;
        op = b;
        time2.text = strt.timeformat(OpenTime);
    }
    public void Close()
    {
        op = false;
    }

    /// <summary>
    /// Restores the saved chest only when both the timestamp and tier keys exist; otherwise it
    /// rolls a new one, which writes those keys.
    /// </summary>
    public void Initialize(StartManager st)
    {
        strt = st;
        if (PlayerPrefs.HasKey(chid + TimeNow) && PlayerPrefs.HasKey(chid))
        {
            LoadChest();
        } else
        {
            CreateChest();
        }
        
    }

    /// <summary>
    /// Samples the tier roll a million times and logs the split. Range with float bounds returns a
    /// float in [1, 29], so gold covers 1..4 (3/28 ≈ 10.7%), iron 4..12 (8/28 ≈ 28.6%) and wood
    /// 12..29 (17/28 ≈ 60.7%).
    /// </summary>
    public void CheckChanseDropTest()
    {
        float test = 1000000;
        float chwood = 0;
        float chiron = 0;
        float chgold = 0;
        for (int i = 0; i < test; i++)
        {
            float randChest = UnityEngine.Random.Range(1, wood + iron + gold+1);
            if (randChest <= gold)
            {
                chgold++;
            }
            else if (randChest <= gold + iron)
            {
                chiron++;
            }
            else
            {
                chwood++;
            }

        }
        Debug.Log("wood = " + chwood + "\niron = " +chiron + "\ngold = " +chgold+ "\ncount = " + (chwood + chiron + chgold)+ "\nwood% = " + ((chwood/test)*100) + "\niron% = " + ((chiron/test)*100)+ "\ngold% = " + (chgold/test*100) );
    }

    public void CreateChest()
    {
        open = false;
        // Same roll as CheckChanseDropTest. Each branch starts the tier with a full timer and
        // saves at once, so a restart restores this chest.
        float randChest = UnityEngine.Random.Range(1, wood+iron+gold+1);
        if (randChest <= gold)
        {
            ChestIni(TypeChest.Gold,false);
            SaveTime();
        }
        else if (randChest <= gold + iron)
        {
            ChestIni(TypeChest.Iron,false);
            SaveTime();
        }
        else
        {
            ChestIni(TypeChest.Wood,false);
            SaveTime();
        }
    }

    private void LoadChest()
    {
        if (PlayerPrefs.HasKey(chid + TimeNow) && PlayerPrefs.HasKey(chid))
        {
            // Seconds since the last save; a negative value is replaced by 30.
            float t = loadtime();
            if (t < 0)
            {
                t = 30;
            }
            // A stored name matching none of the three tiers leaves ChestIni uncalled and OpenTime
            // unchanged.
            string newTpc = PlayerPrefs.GetString(chid);
            if (newTpc == TypeChest.Wood.ToString())
            {
                ChestIni(TypeChest.Wood, true);
                // ChestIni has already loaded the saved remaining time, so this subtracts the time
                // spent away. The cap after it stops the timer from exceeding the tier's full
                // length.
                OpenTime = OpenTime - t;
                if (OpenTime > (int)TypeChest.Wood)
                {
                    OpenTime = (int)TypeChest.Wood;
                }
            } else if (newTpc == TypeChest.Iron.ToString())
            {
                ChestIni(TypeChest.Iron, true);
                OpenTime = OpenTime - t;
                if (OpenTime > (int)TypeChest.Iron)
                {
                    OpenTime = (int)TypeChest.Iron;
                }
            } else if (newTpc == TypeChest.Gold.ToString())
            {
                ChestIni(TypeChest.Gold, true);
                OpenTime = OpenTime - t;
                if (OpenTime > (int)TypeChest.Gold)
                {
                    OpenTime = (int)TypeChest.Gold;
                }
            }
            Debug.Log("OPENTIME Post= = " +OpenTime);
        }
    }

    /// <summary>
    /// Parses the saved stamp and subtracts it from strt.tmp.GetTime(), dividing by 1000; a
    /// difference of 90500 yields 90.5 seconds. A stamp that fails to parse, or is 0, returns 0, so
    /// no time is deducted.
    /// </summary>
    private float loadtime()
    {
        long lstart;
        try {
             lstart = System.Convert.ToInt64(PlayerPrefs.GetString(chid + TimeNow));
            Debug.Log("HORROR = OK l = " + lstart);
        } catch (Exception)
        {
             lstart = 0;
            Debug.Log("HORROR = ERROR not converted");
        } 

        if (lstart != 0)
        {
            long lend = strt.tmp.GetTime();
            float t = ((lend - lstart) / 1000f);
            Debug.Log("HORROR = milisecond not convert =" + (lend - lstart));
            Debug.Log("HORROR = milisecond convert =" + t);
            return t;
        } else
        {
            Debug.Log("HORROR = ERROR l==0");
            return 0;
        }
    }

    /// <summary>
    /// Sets the tier's drop centre (idweapon, idmod), drop count and sprite. When loading it takes
    /// the timer from the saved seconds; otherwise the tier's enum value cast to int is the full
    /// length. It then resets the visuals to the locked state.
    /// </summary>
    private void ChestIni(TypeChest t, bool load)
    {
        tpc = t;
        if (tpc == TypeChest.Wood)
        {
            idweapon = 0;
            idmod = 0;
            countDrop = 4;
            patchImg = "Content/Кейсы/Деревянный";
            nameChest = "«Деревянный кейс»";
            chestimg.sprite = Resources.Load<Sprite>(patchImg);
        }
        else if (tpc == TypeChest.Iron)
        {
            patchImg = "Content/Кейсы/Железный";
            nameChest = "«Железный кейс»";
            chestimg.sprite = Resources.Load<Sprite>(patchImg);
            idweapon = 2;
            idmod = 1;
            countDrop = 8;
        }
        else if (tpc == TypeChest.Gold)
        {
            patchImg = "Content/Кейсы/Золотой";
            nameChest = "«Золотой кейс»";
            chestimg.sprite = Resources.Load<Sprite>(patchImg);
            idweapon = 4;
            idmod = 2;
            countDrop = 16;
        }
        if (load && PlayerPrefs.HasKey(chid + "Time"))
            OpenTime = PlayerPrefs.GetInt(chid + "Time");
        else
            OpenTime = (int)t;
        Debug.Log("OPENTIME Pre = = " + OpenTime);
        Lightgm.SetActive(false);
        Arrow.SetActive(false);
        gameObject.SetActive(true);
        texttime.gameObject.SetActive(true);
        texttime.text = strt.timeformat(OpenTime);
    }


	/// <summary>
	/// Stores the remaining seconds (truncated to int) and the tier name. save() then writes
	/// chid+TimeNow with the GetTime value that loadtime parses back, and PlayerPrefs.Save writes
	/// everything to disk.
	/// </summary>
	public void SaveTime(){
	    NowTime = System.DateTime.Now;
	    PlayerPrefs.SetString(chid+TimeNow,NowTime.ToString());
	    PlayerPrefs.SetInt(chid+ "Time", (int)OpenTime);
        PlayerPrefs.SetString(chid, tpc.ToString());
        save();
		PlayerPrefs.Save();
	}

	public void save(){
		long l = strt.tmp.GetTime();
		PlayerPrefs.SetString(chid+TimeNow,l.ToString());
	}


   /// <summary>
   /// OpenTime keeps falling below zero, but the open flag limits ChestDone to the first tick at or
   /// under zero.
   /// </summary>
   public void TicSec()
    {
        OpenTime--;
       texttime.text = strt.timeformat(OpenTime);
        if (op)
        {
            time2.text = texttime.text;
        }
        if (OpenTime <= 0 && !open)
        {
            ChestDone();
        }
    }

    /// <summary>
    /// While open, the arrow moves deltaTime × 100 units per frame and turns back once y passes ±40
    /// (100 / 2.5). At 60 fps one step is about 1.67 units.
    /// </summary>
    public void Tic()
    {
        if (open)
        {
            float t = Time.deltaTime * vector*ArrowDistance;
            y += t;
            if (t > 10)
            {
                Debug.Log(t);
            }
            Arrow.transform.localPosition+=new Vector3(0,t,0);
            if (y >= ArrowDistance/2.5f)
            {
                vector = -1;
            } else if (y <= -ArrowDistance / 2.5f)
            {
                vector = 1;
            }
        }
        
    }

    /// <summary>
    /// Switches to the ready state by hiding the timer and showing the arrow and light.
    /// </summary>
    public void ChestDone()
    {
        open = true;
        texttime.gameObject.SetActive(false);
        Arrow.SetActive(true);
        Lightgm.SetActive(true);
        if (op)
        {
            MessageChest();
        }
    }

    public void VideoRevard()
    {
        Debug.Log("SHOW");
        strt.manager.OpenMessage(7);
    }

    /// <summary>
    /// Shortens the countdown by t seconds; the next TicSec notices if this reaches zero.
    /// </summary>
    public void GetReward(float t)
    {
        OpenTime = OpenTime - t;
    }

    /// <summary>
    /// Only a ready chest pays out; CreateChest then replaces it with a new locked chest and saves
    /// it.
    /// </summary>
    public void Openchest()
    {
        if (open)
        {
            GiveDropChest();
            CreateChest();
        }
    }

    /// <summary>
    /// Weights every weapon and mod index. The first pass gives 1, 5, 25… from idweapon downward
    /// and 5, 25, 125… upward. The second pass inverts them as sum*100/weight, so the centre index
    /// is likeliest and each step away is about five times rarer. With 4 weapons and idweapon 0: 1,
    /// 5, 25, 125, sum 156, then 15600, 3120, 624, 124.
    /// </summary>
    public void GiveDropChest()
    {
        int[] rweapon = new int[strt.player.weapons.Count];
        int[] rmod = new int[strt.player.mods.Count];
        int co = 0;
        var sum = 0;
        var summod = 0;
        for (int i = idweapon; i >= 0; i--)
        {
            co++;
            rweapon[i] = (int)Mathf.Pow(5, co) / 5;
        }
        co = 0;
        for (int i = idweapon+1; i < rweapon.Length; i++)
        {
            co++;
            rweapon[i] = (int)Mathf.Pow(5, co);
        }
        co = 0;
        for (int i = idmod; i >= 0; i--)
        {
            co++;
            rmod[i] = (int)Mathf.Pow(5, co) / 5;
        }
        co = 0;
        for (int i = idmod+1; i < rmod.Length; i++)
        {
            co++;
            rmod[i]= (int)Mathf.Pow(5, co);
        }
        for (int i = 0; i < rweapon.Length; i++)
        {
            sum += rweapon[i];
        }
        for (int i = 0; i < rmod.Length; i++)
        {
            summod += rmod[i];
        }
        for (int i = 0; i < rweapon.Length; i++)
        {
            rweapon[i] = ((sum * 100) / rweapon[i]);

        }
        for (int i = 0; i < rmod.Length; i++)
        {
            rmod[i] = ((summod * 100) / rmod[i]);
        }
        sum = 0;
        summod = 0;
        for (int i = 0; i < rweapon.Length; i++)
        {
            sum += rweapon[i];
        }
        for (int i = 0; i < rmod.Length; i++)
        {
            summod += rmod[i];
        }

        List<Vector2> strW = new List<Vector2>();
        List<Vector2> strM = new List<Vector2>();
        // Each roll picks weapon or mod, then walks the cumulative weights until they reach a
        // random value in 1..sum. Hits are merged into (index, count) pairs.
        for (int i = 0; i < countDrop; i++)
        {
            var rt = Random.Range(1, chMod + chWeapon + 1);
            var rsum = 0;
            if (chWeapon >= rt)
            {
                var randDrop = Random.Range(1, sum+1);
                for (int j = 0; j < rweapon.Length; j++)
                {
                    rsum += rweapon[j];
                    if (rsum >= randDrop)
                    {
                        bool b = false;
                        for (int y = 0; y < strW.Count; y++)
                        {
                            if ((int)strW[y].x == j)
                            {
                                strW[y] += new Vector2(0, 1);
                                b = true;
                                break;
                            }
                        }
                        if (!b)
                        {
                            strW.Add(new Vector2(j, 1));
                        }
                        
                        break;
                    }
                }
            }
            else
            {
                var randDrop = Random.Range(1, summod + 1);
                for (int j = 0; j < rmod.Length; j++)
                {
                    rsum += rmod[j];
                    if (rsum >= randDrop)
                    {
                        bool b = false;
                        for (int y = 0; y < strM.Count; y++)
                        {
                            if ((int)strM[y].x == j)
                            {
                                strM[y] += new Vector2(0, 1);
                                b = true;
                                break;
                            }
                        }
                        if (!b)
                        {
                            strM.Add(new Vector2(j, 1));
                        }
                        break;
                    }
                }
            }

        }
        // Grants the items and saves the game before showing the reward screen with the same
        // lists.
        strt.player.GetRewardChestMod(strM);
        strt.player.GetRewardChestWeapon(strW);
        strt.savemanager.SaveGame();
        strt.manager.GenerateRewardChest(strW,strM);
    }
    public void MessageChest()
    {
        strt.manager.OpenChest(patchImg, nameChest, open, this);
    }


    public void OnPointerDown(PointerEventData eventData)
    {
    }


    /// <summary>
    /// Releasing a tap opens the chest message; OnPointerDown stays empty but is required by its
    /// interface.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        MessageChest();
    }
}
