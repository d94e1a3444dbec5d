/*
 * Snaps a scroll list's content to whole item slots, either one slot at a time or to a chosen
 * slot, with a timed glide. MoveUp, MoveDown and setId change nowid and call setdata, which locks
 * the ScrollRect and measures the remaining gap. The owner must then call Tic every frame, which
 * moves the content toward the slot and, once the timer ends or the target is reached, snaps
 * exactly and re-enables only the active axis. ValueChange keeps nowid in step with free dragging
 * while no glide runs. Vertical mode targets positive Y offsets, and horizontal mode targets
 * negative X offsets.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoveWeapon : MonoBehaviour
{

    /// <summary>
    /// Slots subtracted from maxid to give the highest index that MoveDown and ValueChange allow.
    /// </summary>
    public int stack;
    /// <summary>
    /// Size of one slot in local units; slot n sits at n * distance, negated on X.
    /// </summary>
    public float distance;
    /// <summary>
    /// Glide duration in seconds; timenow counts it down, and each frame's step is divided by it.
    /// </summary>
    public float time;
    float timenow;
    /// <summary>
    /// True while a glide runs; it blocks MoveUp, MoveDown and ValueChange.
    /// </summary>
    bool onchange;
    public GameObject content;
    public ScrollRect Scroll;
    /// <summary>
    /// Direction sign, +1 or -1, applied to each frame's step.
    /// </summary>
    float vector;
    public int nowid;
    public int maxid;
    /// <summary>
    /// Absolute gap from the current position to the target, at least one slot, covered over time
    /// seconds.
    /// </summary>
    float folow;

    public bool Vertical;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Tic()
    {
        if (Vertical == true)
        {
            VerticalTic();
        }
        else
        {
            HorizontalTic();
        }
    }

    /// <summary>
    /// Moves to a one-based id: the target index is id - 1, clamped to 0..maxid. The direction
    /// compares the old nowid with id; for example, nowid 2 and id 5 gives vector -1 horizontally
    /// and +1 vertically.
    /// </summary>
    public void setId(int id)
    {
        if (nowid < id)
        {
            vector = -1;
        }
        else
        {
            vector = 1;
        }
        if (Vertical == true)
        {
            vector = -vector;
        }

        nowid = id - 1;
        if (nowid < 0)
        {
            nowid = 0;
        }
        if (nowid > maxid)
        {
            nowid = maxid;
        }


        setdata();
    }

    public void MoveUp()
    {
        if (onchange == false)
        {
            if (nowid > 0)
            {
                if (Vertical == true)
                {
                    vector = -1;
                }
                else
                {
                    vector = 1;
                }

                nowid--;
                setdata();
            }
        }
    }

    public void MoveDown()
    {
        if (onchange == false)
        {
            // The upper bound is maxid - stack; for example, maxid 9 and stack 3 lets nowid rise
            // to 6.
            if (nowid < maxid - stack)
            {
                if (Vertical == true)
                {
                    vector = 1;
                }
                else
                {
                    vector = -1;
                }

                nowid++;
                setdata();
            }
        }
    }

    void setdata()
    {
        onchange = true;
        timenow = time;
        Scroll.horizontal = false;
        Scroll.vertical = false;
        if (Vertical == true)
        {
            // The vertical target is +nowid * distance, so the gap is |y - target|.
            folow = Mathf.Abs(content.transform.localPosition.y - (nowid * distance));
            Debug.Log("FOLOW = "+folow+" nowid = "+nowid+" distance = "+distance + " Y = " + content.transform.localPosition.y);
        }
        else
        {
            // The horizontal target is -nowid * distance, so the gap is |x + nowid * distance|;
            // for example, x -100, nowid 3 and distance 200 gives 500.
            folow = Mathf.Abs((nowid * distance) + content.transform.localPosition.x);
            Debug.Log("FOLOW = " + folow+" nowid = "+nowid+" distance = "+distance + " X = " + content.transform.localPosition.x);
        }
        // A floor of one slot makes the glide speed at least distance / time.
        if (folow < distance)
        {
            folow = distance;
        }
    }

    void VerticalTic()
    {
        if (onchange)
        {
            if (timenow > 0)
            {
                float a = Time.unscaledDeltaTime;
                timenow -= a;
                // change is this frame's step size; if the position lands within one step of the
                // target, timenow is zeroed so the block below snaps.
                float change = ((folow * a) / time);


                content.transform.localPosition = new Vector3(content.transform.localPosition.x, content.transform.localPosition.y + ((folow * a * vector) / time), content.transform.localPosition.z);
                if (content.transform.localPosition.y <= (nowid * distance) + change)
                {
                    if (content.transform.localPosition.y >= (nowid * distance) - change)
                    {
                        timenow = 0;
                    }
                }
                if (timenow <= 0)
                {
                    // Snaps to the exact slot so small frame-step errors do not remain; only
                    // vertical scrolling is turned back on.
                    content.transform.localPosition = new Vector3(content.transform.localPosition.x, distance * nowid, content.transform.localPosition.z);
                    Scroll.vertical = true;
                    onchange = false;
                    
                }
            }
        }
    }

    void HorizontalTic()
    {
        if (onchange)
        {
            if (timenow > 0)
            {
                float a = Time.unscaledDeltaTime;
                timenow -= a;
                float change = ((folow * a) / time);


                content.transform.localPosition = new Vector3(content.transform.localPosition.x + ((folow * a * vector) / time),content.transform.localPosition.y, content.transform.localPosition.z);
                if (content.transform.localPosition.x >= -((nowid * distance) + change))
                {
                    if (content.transform.localPosition.x <= -((nowid * distance) - change))
                    {
                        timenow = 0;
                        Debug.Log("TIC");
                    }
                }
                if (timenow <= 0)
                {

                    Debug.Log(nowid);
                    content.transform.localPosition = new Vector3(-(distance * nowid), content.transform.localPosition.y, content.transform.localPosition.z);
                    Scroll.horizontal = true;
                    onchange = false;
                    
                }
            }
        }
    }

    /// <summary>
    /// Maps a ScrollRect normalized position (0..1) to the nearest slot. Horizontally, value = x *
    /// distance * (maxid - stack); for example, distance 200, maxid 9, stack 3 and x 0.5 gives 600,
    /// which is slot 3. Vertically, y is inverted because a normalized y of 1 is the top.
    /// </summary>
    public void ValueChange(Vector2 vc)
    {
       
        if (onchange == false)
        {
            float value = 0;
            if (Vertical == true)
            {
                value = (distance * (maxid - stack)) - (vc.y * (distance * (maxid - stack)))+1;
                
            }
            else
            {
                value = vc.x * (distance * (maxid - stack));
            }

            // The rounded slot is clamped to 0..maxid - stack.
            int s = Mathf.RoundToInt(value / distance);
            if (s > (maxid - stack))
            {
                s = (maxid - stack);
            }
            else if (s < 0)
            {
                s = 0;
            }
            nowid = s;
        }
    }
}
