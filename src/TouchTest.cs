/*
 * Turns taps on the boss into damage calls and switches the boss to ChangeImg2 on a hit and back
 * to ChangeImg1 afterwards. Pointer down calls click, which damages through manager.ClickBoss at
 * most once every 0.05 s, and pointer up switches the image back. weaponTic, called every frame
 * from StartManager, ends weapon-hit flashes, runs down the click cooldown and, when autocklick is
 * set, fires an automatic click every 0.1 s. setBool can disable manual clicks.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchTest : MonoBehaviour,IPointerDownHandler,IPointerUpHandler 
{

    public StartManager strt;

    int c;
    float t;
    float ct;

    public bool autocklick;

    bool on = true;

    /// <summary>
    /// atc counts down to the next automatic click, and atc2, half as long, restores the first boss
    /// image midway through each cycle.
    /// </summary>
    float atc = 0.1f;

    float atc2 = 0.05f;

    public void setBool(bool b)
    {
        on = b;
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}

    public void autoclick()
    {
        if (autocklick)
        {
            if (atc > 0)
            {
                atc -= Time.deltaTime;
                if (atc2 > 0)
                {
                    atc2 -= Time.deltaTime;
                    if (atc2 <= 0)
                    {
                        strt.boss.ChangeImg1();
                    }
                }
                if (atc <= 0)
                {
                    autoclickdamage();
                }
            }
        }
    }


    void autoclickdamage()
    {
        atc = 0.1f;
        atc2 = 0.05f;
        strt.boss.ChangeImg2();
        strt.manager.ClickBoss();
    }

    public void WeaponDamage()
    {
        t = 0.1f;
        strt.boss.ChangeImg2();
    }


    public void weaponTic()
    {
        if (t > 0)
        {
            t -= Time.deltaTime;
            if (t <= 0)
            {
                strt.boss.ChangeImg1();
            }
        }


        if (ct > 0)
        {
            ct -= Time.deltaTime;
        }

        autoclick();
    }

    public void Touch()
    {

    }



    /// <summary>
    /// c alternates between 1 and 2 across calls: odd calls show the second image, even calls show
    /// the first, and every call also attempts click.
    /// </summary>
    public void clickNew()
    {
        if (on == true)
        {
            c++;
            if (c == 1)
            {
                StartClick();
            }
           
            if (c == 2)
            {
                EndClick();
                c = 0;
            }
            click();
        }
    }

    public void click()
    {
        if (on == true)
        {
            if (ct <= 0)
            {
                strt.manager.ClickBoss();
                StartClick();
                // ct blocks further clicks for 0.05 s, and weaponTic counts it down.
                ct = 0.05f;
            }
        }
    }

    private void StartClick()
    {
        {
            strt.boss.ChangeImg2();
        }
    }

    public void EndClick()
    {
        if (on == true)
        {
            strt.boss.ChangeImg1();
        }
    }


    public void OnPointerUp(PointerEventData eventData)
    {
        EndClick();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        click();
    }
}
