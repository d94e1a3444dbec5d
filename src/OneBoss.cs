using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A boss's data. hpMax and hpNow are its maximum and current health, and dead marks it as
/// defeated.
/// </summary>
public class OneBoss
{
    public int id;
    public int hpMax;
    public int hpNow;
    public int reward;
    public string name;
    public string patchImgNormal = string.Empty;
    public string patchImgAttack = string.Empty;
    public string patchImgDeath = string.Empty;
    public string patchImgFon = string.Empty;
    public bool dead;
    public List<Vector3> PosWeaponstart;

    public void InitializeWeaponStart(List<Vector3> v)
    {
        // PosWeaponstart shares the caller's list v.
        PosWeaponstart = v;
    }
}
