/*
 * Public hooks for a weapon animation object, with id selecting the weapon. Damage forwards to
 * Manager.DmgWeapon, and End hides the object, which lets Manager.UseWeapon start it again.
 * SoundStart plays this weapon's sound and StartParticle shows the pooled particle children listed
 * in idP. Manager, SoundManager and ObjectManager are each looked up on the main camera.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeaponAnimationEvent : MonoBehaviour
{
    public int damage;

    public int id;
    public List<int> idP;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Damage()
    {
        Camera.main.GetComponent<Manager>().DmgWeapon(id);
    }

    public void End()
    {
        gameObject.SetActive(false);
    }

    public void SoundStart()
    {
        Camera.main.GetComponent<SoundManager>().Soundbrik(id);
    }

    public void StartParticle()
    {
        Transform parent = Camera.main.GetComponent<ObjectManager>().PullParticles;
        for (int a=0;a< idP.Count; a++)
        {
            // For weapon 3 only, each particle is moved to this object's x, 324 units below its y,
            // at z -500, before it is shown.
            if (id == 3)
               parent.GetChild(idP[a]).transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y - 324.0f, -500);
            parent.GetChild(idP[a]).gameObject.SetActive(true);
        }
    }
}
