/*
 * Defines a stockable multiplier boost. The base class holds the multiplier, the duration in
 * seconds, an image path and the owned count, and the nested X2, X5, X10 and X20 classes preset
 * them. Use spends one unit when any remain.
 */
using UnityEngine;

public class Mod
{
    private string name;
    private int mod;
    private int cost;
    private float time;
    private int count;
    private string patchImg;

    public int Efect()
    { return mod; }
    public float Time()
    { return time; }

    public string PatchImage()
    { return patchImg; }
    public int Count() { return count; }
    public void SetCount(int i) { count = i; }
    public void AddMod( int _count)
    {
        count = count + _count;
    }

    /// <summary>
    /// Returns false without change when the stock is zero, so callers check and consume in one
    /// call.
    /// </summary>
    public bool Use()
    {
        if (count > 0)
        {
            count--;
            return true;
        }
        else return false;
    }

    /// <summary>
    /// Stronger multipliers last shorter: ×2 for 180 s, ×5 for 120 s, ×10 for 60 s and ×20 for 30
    /// s. Only X2 (3) and X5 (1) start with stock.
    /// </summary>
    public class X2 : Mod {
        public X2()
        {
            name = "X2";
            mod = 2;
            cost = 1;
            time = 180;
            count = 3;
            patchImg = "Content/UI/х2";
        }
    }


    public class X5 : Mod
    {
        public X5()
        {
            name = "X5";
            mod = 5;
            cost = 1;
            time = 120;
            count = 1;
            patchImg = "Content/UI/х5";
        }
    }

    public class X10 : Mod
    {
        public X10()
        {
            name = "X10";
            mod = 10;
            cost = 1;
            time = 60;
            count = 0;
            patchImg = "Content/UI/х10";
        }
    }

    public class X20 : Mod
    {
        public X20()
        {
            name = "X20";
            mod = 20;
            cost = 1;
            time = 30;
            count = 0;
            patchImg = "Content/UI/х20";
        }
    }

}
