/*
 * Defines the weapon catalogue. The base class stores name, description, cost, damage, owned
 * count, ammo, image path and two UI offsets, and each nested subclass presets them in its
 * constructor. Count, SetCount, AddWeapon and Use manage the stock, and Use spends one unit and
 * reports whether one was available.
 */
using UnityEngine;

public class Weapon
{
    private string name;
    private int cost;
    private int damage;
    private int count;
    /// <summary>
    /// Defaults to 1; only Acid (10), Electric (6) and AK (10) set another value.
    /// </summary>
    private int ammo = 1;
    private string descript;
    private string patchImg;
    /// <summary>
    /// Read through GetSword and GetDollar. Across the list only the x parts change (vecsword 190
    /// to 340, vecdoll 105 to 245), while y stays at 57.3 and -145.
    /// </summary>
    private Vector2 vecsword;
    private Vector2 vecdoll;
    public int Damage()
    {
        return damage;
    }

    public string PatchImage()
    { return patchImg; }

    public Vector2 GetSword()
    {
        return vecsword;
    }

    public Vector2 GetDollar()
    {
        return vecdoll;
    }
    public int Count()
    {
        return count;
    }

    public void SetCount(int i)
    {
        count = i;
    }

    /// <summary>
    /// Adds _count to the stock as given, with no bounds applied.
    /// </summary>
    public void AddWeapon( int _count)
    {
        count = count + _count;
    }

    public int getCost()
    {
        return cost;
    }

    public string Name(){ return name; }

    public int Ammo() { return ammo; }

    public string Description()
    { return descript; }

    /// <summary>
    /// Returns false and leaves the count at 0 when none are owned.
    /// </summary>
    public bool Use()
    {
        if (count > 0)
        {
            count--;
            return true;
        } else return false;
    }

    /// <summary>
    /// Only Brick (3) and Axe (2) start with stock; every later weapon starts at 0.
    /// </summary>
    public class Brick : Weapon
    {
        public Brick()
        {
            name = "«Кирпич»";
            descript = "Обчный строительный кирпич.";
            cost = 10;
            damage = 25;
            count = 3;
            patchImg = "Content/Оружие/кирпич";
            vecsword = new Vector2(190, 57.3f);
            vecdoll = new Vector2(105, -145);
        }
    }

    public class Axe : Weapon
    {
        public Axe()
        {
            name = "«Топор»";
            descript = "Очень острый топор, если такой попадет в голову будет больно.";
            cost = 50;
            damage = 150;
            count = 2;
            patchImg = "Content/Оружие/топор";
            vecsword = new Vector2(220, 57.3f);
            vecdoll = new Vector2(105, -145);
        }
    }
    public class Revolver : Weapon
    {
        public Revolver()
        {
            name = "«Револьвер»";
            descript = "Старый дедовский револьвер, хорошая отдача.";
            cost = 200;
            damage = 750;
            count = 0;
            patchImg = "Content/Оружие/пистолет";
            vecsword = new Vector2(240, 57.3f);
            vecdoll = new Vector2(140 ,-145);
        }
    }
    /// <summary>
    /// Cost and damage do not rise together here: Acid costs 500 for 215 damage, while Revolver
    /// costs 200 for 750, though Acid carries ammo 10.
    /// </summary>
    public class Acid : Weapon
    {
        public Acid()
        {
            name = "«Серная Кислота»";
            descript = "Несколько капель этой кислоты превратят вас в груду костей.";
            cost = 500;
            damage = 215;
            count = 0;
            ammo = 10;
            patchImg = "Content/Оружие/кислота";
            vecsword = new Vector2(270, 57.3f);
            vecdoll = new Vector2(140, -145);
        }
    }

    public class Electric : Weapon
    {
        public Electric()
        {
            name = "«Электрошок»";
            descript = "Мощный заряд электричества не оставит никого равнодушным.";
            cost = 1200;
            damage = 1100;
            count = 0;
            ammo = 6;
            patchImg = "Content/Оружие/ток";
            vecsword = new Vector2(270, 57.3f);
            vecdoll = new Vector2(180, -145);
        }
    }

    public class AK : Weapon
    {
        public AK()
        {
            name = "«Автомат Калашникова»";
            descript = "Лучший автомат для борьбы с нечистью! 10 смертоносных выстрелов.";
            cost = 3500;
            damage = 2550;
            count = 0;
            ammo = 10;
            patchImg = "Content/Оружие/автомат";
            vecsword = new Vector2(300, 57.3f);
            vecdoll = new Vector2(180, -145);
        }
    }

    /// <summary>
    /// Grenade, Rocket, TNT and Nuclear keep the default ammo of 1.
    /// </summary>
    public class Grenade : Weapon
    {
        public Grenade()
        {
            name = "«Граната Ф-1»";
            descript = "Классика, любого разорвет на части!";
            cost = 8000;
            damage = 65000;
            count = 0;
            patchImg ="Content/Оружие/граната";
            vecsword = new Vector2(300, 57.3f);
            vecdoll = new Vector2(180, -145);
        }
    }
    public class Rocket : Weapon
    {
        public Rocket()
        {
            name = "«Ракета»";
            descript = "Тяжелая ракета из РПГ, такой подрывают танки!";
            cost = 20000;
            damage = 200000;
            count = 0;
            patchImg = "Content/Оружие/ракета";
            vecsword = new Vector2(330, 57.3f);
            vecdoll = new Vector2(200, -145);
        }
    }

    public class TNT : Weapon
    {
        public TNT()
        {
            name = "«Взрывчатка ТНТ»";
            descript = "Несколько пачек взрывчатки смогут разрушить целый квартал!";
            cost = 50000;
            damage = 600000;
            count = 0;
            patchImg = "Content/Оружие/тнт";
            vecsword = new Vector2(330, 57.3f);
            vecdoll = new Vector2(200, -145);
        }
    }

    public class Nuclear : Weapon
    {
        public Nuclear()
        {
            name = "«Ядерная бома»";
            descript = "Смертоносная ядерная бома! После нее ни у кого не останется шансов! Банзай!";
            cost = 250000;
            damage = 3500000;
            count = 0;
            patchImg = "Content/Оружие/ядерная бомба";
            vecsword = new Vector2(340, 57.3f);
            vecdoll = new Vector2(245, -145);
        }
    }
}
