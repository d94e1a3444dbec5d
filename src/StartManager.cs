/*
 * Wires the scene's managers together and drives their shared timing. Awake creates the time and
 * mod helpers, fetches sibling components, gives each one a back reference to this object, and
 * initializes the chests. Start then runs setup in a fixed order, loading the save before
 * refreshing counters, timing mods and starting the guide. Each frame, Update advances the weapon
 * and boss scrollers, counts down to autosave, and runs the per-frame and once-per-second ticks.
 * It also formats durations and grouped money amounts for display.
 */
using UnityEngine;

public class StartManager : MonoBehaviour 
{
    public ObjectManager objectmanager;
    public Manager manager;
    public SaveManager savemanager;
    public Player player;
    public Boss boss;
    public TouchTest touch;
    public GoogleMobileAdsDemoScript gmd;
    public SoundManager soundm;

    public NewbieManager nwbm;

    public Modmethod mdt;

    public TimePlugin tmp;


    /// <summary>
    /// The first autosave comes 10 seconds after start, and later ones every 15 seconds.
    /// </summary>
    float timetosave = 10;

    /// <summary>
    /// Counts down to the next once-per-second tick.
    /// </summary>
    float sec = 1f;


    void Awake()
    {
        Debug.Log((int)TypeChest.Gold);
        Debug.Log((int)TypeChest.Iron);
        Debug.Log((int)TypeChest.Wood);
        tmp = new TimePlugin();
        tmp.Initialize();
        Debug.Log("HORROR debug = " + tmp.GetTime());

        mdt = new Modmethod();
        mdt.strt = this;

        soundm = GetComponent<SoundManager>();
        soundm.strt = this;

        gmd = GetComponent<GoogleMobileAdsDemoScript>();

        objectmanager = GetComponent<ObjectManager>();

        manager = GetComponent<Manager>();
        manager.strt = this;

        savemanager = GetComponent<SaveManager>();
        savemanager.strt = this;

        player = GetComponent<Player>();
        player.strt = this;

        boss = GetComponent<Boss>();
        boss.strt = this;

        nwbm = GetComponent<NewbieManager>();
        nwbm.strt = this;

        touch = GameObject.FindGameObjectWithTag("TouchScreen").GetComponent<TouchTest>();
        touch.strt = this;



        for (int i = 0; i < objectmanager.Chests.Count; i++)
        {
            objectmanager.Chests[i].Initialize(this);
        }
    }

	// Use this for initialization
	void Start ()
    {

        Input.multiTouchEnabled = false;

        {
            gmd.Initialize();

            objectmanager.initialize();

            boss.Initialize();

            player.Initialize();

            // LoadGame comes after boss and player Initialize and before the count texts are
            // refreshed, so the texts show the loaded values.
            savemanager.LoadGame();

            player.SetCountModToText();

            player.SetCountWeaponToText();

            mdt.setTimemod();

            boss.IniDead();


            objectmanager.BackgroundBlack.SetActive(false);



            nwbm.Initialization();
                     
        }

    }
	
	// Update is called once per frame
	void Update ()
    {

        objectmanager.moveweapon.Tic();

        objectmanager.moveboss.Tic();


        ToSave();
        Sec();
    }

    void ToSave()
    {
        if (timetosave > 0)
        {
            // Unscaled time keeps autosave running even when Time.timeScale is zero.
            timetosave -= Time.unscaledDeltaTime;
            if (timetosave <= 0)
            {
                timetosave = 15;
                savemanager.SaveGame();
            }
        }

    }

    void Sec()
    {
        // sec is reset to 1 whenever it reaches 0, so this branch runs every frame. Tic therefore
        // runs per frame, and OneSecTic runs once per second of unscaled time.
        if (sec > 0)
        {
            sec -= Time.unscaledDeltaTime;
            Tic();

            if (sec <= 0)
            {
                sec = 1;
                OneSecTic();
                
            }
        }
    }

    void OneSecTic()
    {
        gmd.TicSec();
        // Effects are advanced by one second per call.
        mdt.ticEffect(1f);
        for (int i = 0; i < objectmanager.Chests.Count; i++)
        {
            objectmanager.Chests[i].TicSec();
        }

        
       

    }

    void Tic()
    {
        for (int i = 0; i < objectmanager.Chests.Count; i++)
        {
            objectmanager.Chests[i].Tic();
        }

        touch.weaponTic();
    }

    public bool StartEffect(float t, int _mod, int id)
    {
      return  mdt.StartEffect(t, _mod, id);
    }


    /// <summary>
    /// Splits seconds into hours, minutes and seconds, truncating fractions, and zero-pads each
    /// part to two digits; the hours part is dropped when it is zero. For example, 3725 gives h 1,
    /// min 2 and s 5, so 01:02:05, and 125 gives 02:05.
    /// </summary>
    public string timeformat(float f)
    {
        int h = (int)(f / 3600);
        
        int min = (int)((f - (h * 3600)) / 60);
        
        int s = (int)(f - ((min * 60) + (h * 3600)));

        string sec = "";
        string minp = "";
        string hp = "";

        if (h < 10)
        {
            hp = "0" + h;
        }
        else
        {
            hp = ""+h;
        }


        if (min < 10)
        {
            minp = "0" + min;
        }
        else
        {
            minp = ""+min;
        }

        if (s < 10)
        {
            sec = "0" + s;
        }
        else
        {
            sec = ""+s;
        }

        if (h <= 0)
        {
            return minp + ":" + sec;
        }
        else
        {
            return hp + ":" + minp + ":" + sec;
        }
    }


    /// <summary>
    /// Groups digits in threes with spaces. It walks the digits right to left, adds a space after
    /// every third digit unless that digit is the first one, and then reverses the result. For
    /// example, 1234567 builds 765 432 1, which reverses to 1 234 567; the i &gt; 0 check keeps
    /// 123456 from getting a leading space.
    /// </summary>
    public string MoneyFormat(int money)
    {
        string s = money.ToString();
        int k = 0;
        string s1 = "";
        for (int i = s.Length - 1; i >= 0; i--)
        {
            k++;
            s1 += s[i];
            if (k == 3)
            {
                k = 0;
                if (i > 0)
                {
                    s1 += " ";
                }
            }
        }
        s = "";
        for (int j = s1.Length - 1; j >= 0; j--)
        {
            s += s1[j];
        }
        Debug.Log(s);
       
        return s;
    }

}
