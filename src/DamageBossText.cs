/*
 * Shows a floating number that rises and fades over one second, then hides itself. StartDMG or
 * StartPay sets the text, scale and position and arms the animation. Update then calls Tic each
 * frame, which moves the object up and lowers alpha until the timer runs out. Awake must run
 * before either start call so the Text component is cached.
 */
using UnityEngine;
using UnityEngine.UI;

public class DamageBossText : MonoBehaviour 
{
    Text txt;

    float time;

    bool start;

    float distance = 300f;

    float alpha = 1f;

    void Awake()
    {
        txt = GetComponent<Text>();
    }

	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        Tic();
	}

    public void Tic()
    {
        if (start)
        {
            if (time > 0)
            {
                // Unscaled time keeps the float running even when Time.timeScale is zero. Time and
                // alpha both start at 1, so alpha reaches about 0 as the timer ends, after a rise
                // of about 300 units.
                time -= Time.unscaledDeltaTime;
                alpha -= Time.unscaledDeltaTime;
                transform.localPosition += new Vector3(0,distance * Time.unscaledDeltaTime, 0);
                txt.color = new Color(txt.color.r,txt.color.g,txt.color.b, alpha);
                if (time <= 0)
                {
                    start = false;
                    time = 0;
                    this.gameObject.SetActive(false);
                    alpha = 1;
                }
            }
        }
    }

    public void StartDMG(float dmg, float power, Vector3 pos)
    {
        transform.localScale = new Vector3(power, power, 1f);
        txt.text = "-" + dmg;
        transform.localPosition = pos;
        time = 1f;
        alpha = 1f;
        start = true;
        gameObject.SetActive(true);
        Debug.Log(transform.position.z);
        Debug.Log(transform.localPosition.z);
    }

    public void StartPay(float dmg, float power, Vector2 pos)
    {
        transform.localScale = new Vector3(power, power, 1f);
        txt.text = "+" + dmg + "$";
        transform.localPosition = pos;
        time = 1f;
        alpha = 1f;
        start = true;
        gameObject.SetActive(true);
    }
}
