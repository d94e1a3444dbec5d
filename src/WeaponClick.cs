/*
 * Turns presses on a tile into a use or a buy. On a tile whose weapon flag is false, releasing
 * within one second uses the weapon through Manager.UseWeapon, while holding for a full second
 * opens the buy dialog instead. Dragging 25 pixels from the press point cancels both. Drag events
 * always go on to a ScrollRect four parents up, so the list still scrolls when a drag starts on a
 * tile. A tile whose weapon flag is true ignores presses and only forwards drags.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeaponClick : MonoBehaviour,IPointerDownHandler, IPointerUpHandler,IDragHandler,IEndDragHandler,IBeginDragHandler
{
    private StartManager strt;
    public bool weapon;
    public int id;
    private float t;
    private float max = 1.0f;
    private bool start;
    /// <summary>
    /// Set when the hold has already opened the buy dialog, so the following release does not also
    /// use the weapon.
    /// </summary>
    private bool buy;
    private Image picb,picc;
    public Color clenable;
    public Color cldisable;
    /// <summary>
    /// Stores the last state passed to Interactable, which also tints both images.
    /// </summary>
    private bool interactable = true;

    private ScrollRect ScrollRectParent;
    private Vector2 pos;

    void Awake()
    {
        if(!weapon)
        {
            picb = GetComponent<Image>();
            picc = transform.GetChild(0).GetComponent<Image>();
            clenable = new Color(1, 1, 1, 1);
            cldisable = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        }
        strt = Camera.main.GetComponent<StartManager>();
        // Null when no ScrollRect sits four levels up; the drag handlers then forward nothing.
        ScrollRectParent = transform.parent.parent.parent.parent.GetComponent<ScrollRect>();
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!weapon)
        {
            Debug.Log("1");
            start = true;
            buy = false;
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!weapon)
        {
            Debug.Log("2" + start + " " + eventData.dragging);
            // start is false after a drag cancel or a finished hold, so neither of those releases
            // counts as a short press.
            if (!buy && start)
            {
                Debug.Log("Shot");
                stop();
            }
        }
    }

    void Update()
    {
        if (!weapon)
        {
            if (start)
            {
                // Unscaled time keeps the hold timer running while NewbieManager has set
                // Time.timeScale to 0.
                t += Time.unscaledDeltaTime;
                if (t >= max)
                {
                    t = 0;
                    start = false;
                    buy = true;
                    Buy();
                }
            }
        }
    }

    public void Interactable(bool b)
    {
        interactable = b;

        if (b)
        {
            picb.color = clenable;
            picc.color = clenable;
        }
            
        else
        {
            picb.color = cldisable;
            picc.color = cldisable;
        }
            
    }

    private void Attack()
    {
        strt.manager.UseWeapon(id);
    }
    private void Buy()
    {
        strt.manager.StartBuyWeapon(id);
        // Opening the dialog sets Manager's current weapon first, so the button check that follows
        // uses this tile's id.
        strt.player.CheckOnBuyWeapon();
    }

    private void stop()
    {
        Debug.Log("Shot stop 2");
        start = false;
        t = 0;
        Attack();
    }

    private void drag()
    {
        start = false;
        t = 0;
    }

    private void end()
    {

    }

    public void OnDrag(PointerEventData eventData)
    {
        if(start)
        {
            // Distance in screen pixels between the press point and the current pointer position.
            if(Vector2.Distance(eventData.pressPosition, eventData.position)>=25)
            {
                Debug.Log("Shot stop");
                drag();
            }
        }
        if (ScrollRectParent != null)
        {
            ScrollRectParent.OnDrag(eventData);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (ScrollRectParent != null)
        {
            ScrollRectParent.OnEndDrag(eventData);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (ScrollRectParent != null)
        {
            ScrollRectParent.OnBeginDrag(eventData);
            
        }
    }
}
