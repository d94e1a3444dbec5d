/*
 * Creates the whole game scene in code. The camera object carries every manager, a canvas carries
 * the panels, windows and lists, and an inactive root holds the templates, with each manager's
 * fields pointed at the objects made for it. Build runs once, before the scene is loaded. Its
 * order matters because every helper creates a child under a parent and several wirings read lists
 * filled earlier. Buttons get their handlers as persistent listeners through the editor API. Find
 * and Search then resolve a name or slash path against the two roots that Build stores.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEditor.Events;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scene in code, as the Unity editor would from the scene file: every object and
/// inspector field that the scripts read, with the child indices they use, and the buttons wired as a
/// designer would. The example and the tests both use it.
/// </summary>
public static class SceneBuilder
{
    /// <summary>
    /// The reward of the rewarded video's ad unit, as set in the ad service's console: minutes cut from a case.
    /// </summary>
    public const double VideoRewardMinutes = 15;

    /// <summary>
    /// Returns the StartManager made here to the caller. A second call would make a second set of
    /// objects and overwrite Roots.
    /// </summary>
    public static StartManager Build()
    {
        // Registered before any ad loads, so Show on this unit raises OnAdRewarded with type
        // minutes and amount 15. A unit with no entry plays without a reward.
        RewardBasedVideoAd.SetReward("YOUR_REWARDED_AD_UNIT_ID", "minutes", VideoRewardMinutes);

        GameObject cameraObject = new GameObject("Main Camera");
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        // All managers live on this one object, so a GetComponent call from any of them finds the
        // others.
        StartManager start = cameraObject.AddComponent<StartManager>();
        SoundManager sound = cameraObject.AddComponent<SoundManager>();
        GoogleMobileAdsDemoScript ads = cameraObject.AddComponent<GoogleMobileAdsDemoScript>();
        ObjectManager om = cameraObject.AddComponent<ObjectManager>();
        Manager manager = cameraObject.AddComponent<Manager>();
        cameraObject.AddComponent<SaveManager>();
        Player player = cameraObject.AddComponent<Player>();
        Boss boss = cameraObject.AddComponent<Boss>();
        NewbieManager newbie = cameraObject.AddComponent<NewbieManager>();

        sound.Fon = Add<AudioSource>("BackgroundMusic", cameraObject.transform);
        sound.Fon.clip = Resources.Load<AudioClip>("Content/Sounds/music");
        // The music plays from the start, so the first screen listing already shows
        // BackgroundMusic as playing music.
        sound.Fon.Play();
        sound.OnePlay = Add<AudioSource>("Effects", cameraObject.transform);
        sound.patchAttack = new List<string> { "Content/Sounds/hit1", "Content/Sounds/hit2", "Content/Sounds/hit3" };
        // Filled in the weapon loop below, one path per weapon: weapon id 0 gets weapon1 and id 9
        // gets weapon10.
        sound.patchWeaponAttack = new List<string>();
        sound.patchBuy = "Content/Sounds/buy";
        sound.patchTap = "Content/Sounds/tap";

        Transform canvas = Make("Canvas", null).transform;
        om.canvas = canvas.gameObject.AddComponent<Canvas>();
        boss.Fon = Add<Image>("Background", canvas);
        om.BackgroundBlack = Add<Image>("BackgroundBlack", canvas).gameObject;
        // Given an opaque black colour, which the screen listing prints because it is not white.
        om.BackgroundBlack.GetComponent<Image>().color = new Color(0f, 0f, 0f);
        boss.boss = Add<Image>("Boss", canvas);
        GameObject touch = Make("TouchScreen", canvas);
        touch.tag = "TouchScreen";
        touch.AddComponent<TouchTest>();
        om.Rip = Add<Image>("Rip", canvas);
        om.RipText = Add<Text>("RipName", om.Rip.transform);
        // Hidden until needed. The listing skips inactive objects and their children, RipName
        // included.
        om.Rip.gameObject.SetActive(false);
        om.startPulldmg = Make("DamagePool", canvas);
        om.startPullpay = Make("PayPool", canvas);

        om.PullParticles = Make("Particles", canvas).transform;
        om.parentWeaponsAnima = Make("WeaponsAnima", canvas).transform;
        om.WeaponsAnima = new List<GameObject>();
        // The position in this array is the weapon id. The particle, animation, slot, sound path
        // and count text made for index i all belong to kinds[i], so the order must stay the same
        // across both loops.
        Weapon[] kinds = { new Weapon.Brick(), new Weapon.Axe(), new Weapon.Revolver(), new Weapon.Acid(), new Weapon.Electric(), new Weapon.AK(), new Weapon.Grenade(), new Weapon.Rocket(), new Weapon.TNT(), new Weapon.Nuclear() };
        for (int i = 0; i < kinds.Length; i++)
        {
            sound.patchWeaponAttack.Add("Content/Sounds/weapon" + (i + 1));
            // One inactive particle holder per weapon, named by its id.
            Make("Particle" + i, om.PullParticles).SetActive(false);
            GameObject anima = Make("Anima" + i, om.parentWeaponsAnima);
            anima.AddComponent<Image>().sprite = Resources.Load<Sprite>(kinds[i].PatchImage());
            WeaponAnimationEvent events = anima.AddComponent<WeaponAnimationEvent>();
            events.id = i;
            events.idP = new List<int> { i };
            // The clip's events come from the weapon's ammo count; see WeaponClip.
            anima.AddComponent<Animation>().clip = WeaponClip(kinds[i].Ammo());
            anima.SetActive(false);
            om.WeaponsAnima.Add(anima);
        }

        // Each Panel call adds its panel here, and Messages is added by hand below. The list
        // therefore holds TopBar, Weapons, Mods, Bosses, Chests, Messages and Menu in that order.
        om.AllInterface = new List<GameObject>();
        Transform top = Panel("TopBar", canvas, om);
        boss.Name = Add<Text>("BossName", top);
        boss.hp = Add<Text>("Hp", top);
        boss.hpbar = Add<Image>("HpBar", top).gameObject;
        player.Money = Add<Text>("Money", top);
        player.Money.text = "0";

        Transform weapons = Panel("Weapons", canvas, om);
        // A horizontal list with a step of 190; the boss list below is vertical with a step of
        // 200.
        om.moveweapon = ScrollList("WeaponScroll", weapons, false, 190f, out Transform slots);
        om.weaponsCountText = new List<Text>();
        for (int i = 0; i < kinds.Length; i++)
        {
            // Each slot sits inside its own cell, so Find can reach it as Slot3 or as Cell3/Slot3.
            GameObject slot = Make("Slot" + i, Make("Cell" + i, slots).transform);
            slot.AddComponent<Image>();
            slot.AddComponent<WeaponClick>().id = i;
            Add<Image>("Icon", slot.transform).sprite = Resources.Load<Sprite>(kinds[i].PatchImage());
            om.weaponsCountText.Add(Add<Text>("Count", slot.transform));
        }
        // Left is bound to MoveUp and Right to MoveDown of the same MoveWeapon.
        Button(weapons, "WeaponsLeft", om.moveweapon.MoveUp);
        Button(weapons, "WeaponsRight", om.moveweapon.MoveDown);

        Transform mods = Panel("Mods", canvas, om);
        om.timeModText = new List<Text>();
        om.modsCountText = new List<Text>();
        Mod[] boosters = { new Mod.X2(), new Mod.X5(), new Mod.X10(), new Mod.X20() };
        for (int i = 0; i < boosters.Length; i++)
        {
            // A copy is made on each pass because the for variable is one variable shared by all
            // passes. A lambda capturing i would see 4 after the loop for every mod.
            int id = i;
            Button mod = Button(mods, "Mod" + i, () => manager.UseMod(id));
            Add<Image>("Icon", mod.transform).sprite = Resources.Load<Sprite>(boosters[i].PatchImage());
            om.timeModText.Add(Add<Text>("Time", Make("Badge", mod.transform).transform));
            om.modsCountText.Add(Add<Text>("Count", mod.transform));
        }

        Transform bosses = Panel("Bosses", canvas, om);
        om.moveboss = ScrollList("BossScroll", bosses, true, 200f, out Transform portraits);
        om.picBoss = new List<Image>();
        // Ten portraits, ids 0 to 9, the same range as the maxid of 9 that ScrollList sets.
        for (int i = 0; i < 10; i++)
        {
            // Copied for the same reason as the mod id, so each lambda keeps its own value from 0
            // to 9.
            int id = i;
            Button portrait = Button(portraits, "Portrait" + i, () => manager.ChangeBoss(id));
            om.picBoss.Add(Add<Image>("Pic", portrait.transform));
            // Each portrait has a hidden Dead overlay after its Pic.
            Add<Image>("Dead", portrait.transform).gameObject.SetActive(false);
        }
        Button(bosses, "BossesUp", om.moveboss.MoveUp);
        Button(bosses, "BossesDown", om.moveboss.MoveDown);

        Transform chests = Panel("Chests", canvas, om);
        om.Chests = new List<Chest>();
        for (int i = 0; i < 3; i++)
        {
            GameObject chestObject = Make("Chest" + i, chests);
            Chest chest = chestObject.AddComponent<Chest>();
            // The chest's id is its object name, Chest0 to Chest2.
            chest.chid = "Chest" + i;
            chest.chestimg = chestObject.AddComponent<Image>();
            chest.Lightgm = Add<Image>("Light", chestObject.transform).gameObject;
            chest.Arrow = Add<Image>("Arrow", chestObject.transform).gameObject;
            chest.texttime = Add<Text>("Time", chestObject.transform);
            om.Chests.Add(chest);
        }

        // Window order under Messages is Backdrop 0, CaseWindow 1, BuyWindow 2, RewardWindow 3,
        // ShopWindow 4, SettingsWindow 5, GuideWindow 6 and VideoWindow 7. Creating a window
        // earlier shifts every index after it.
        GameObject messages = Make("Messages", canvas);
        om.MessageBase = messages;
        om.AllInterface.Add(messages);
        // Half-transparent black. As a child of Messages, it is hidden by the loop below along
        // with the windows.
        Add<Image>("Backdrop", messages.transform).color = new Color(0f, 0f, 0f, 0.5f);

        Transform caseWindow = Make("CaseWindow", messages.transform).transform;
        om.message1Chest = Add<Image>("CaseImage", caseWindow);
        om.message1Name = Add<Text>("CaseName", caseWindow);
        // Video, TimeToOpen and Open get no listener here; the ad script receives the Video
        // button.
        om.message1Rvideo = Button(caseWindow, "Video", null);
        ads.buttonchest = om.message1Rvideo;
        om.message1TimeToOpen = Button(caseWindow, "TimeToOpen", null);
        Add<Text>("Time", om.message1TimeToOpen.transform);
        om.message1Open = Button(caseWindow, "Open", null);
        om.message1Exit = Button(caseWindow, "Exit", manager.CloseMessage);

        Transform buy = Make("BuyWindow", messages.transform).transform;
        om.buyMesage = buy.gameObject;
        Button(buy, "Close", manager.CloseMessage);
        Add<Text>("Title", buy).text = "Buy";
        Add<Image>("WeaponImage", buy);
        Add<Text>("WeaponName", buy);
        Add<Text>("Description", buy);
        Add<Text>("DamageLabel", buy).text = "Damage";
        Add<Text>("Damage", buy);
        Add<Image>("Sword", buy);
        Add<Text>("CostLabel", buy).text = "Cost";
        Add<Text>("Cost", buy);
        Add<Image>("Dollar", buy);
        om.buttBuyWeapon = new List<Button>();
        foreach (int count in new[] { 1, 10, 100 })
        {
            // A foreach variable is new on each pass, so count needs no copy: the three buttons
            // buy 1, 10 and 100.
            om.buttBuyWeapon.Add(Button(buy, "Buy" + count, () => manager.BuyWeapon(count)));
        }

        Transform reward = Make("RewardWindow", messages.transform).transform;
        om.ParentItem = Make("Items", reward).transform;
        Button(reward, "Close", manager.CloseMessage);

        Transform shop = Make("ShopWindow", messages.transform).transform;
        // Each shop button goes through Product, so its handler runs only when the store reports
        // the product as paid.
        Product(shop, "Coins5k", "coins_5000", manager.Purchase5k);
        Product(shop, "Coins25k", "coins_25000", manager.Purchase25k);
        Product(shop, "Coins100k", "coins_100000", manager.Purchase100k);
        Product(shop, "Coins500k", "coins_500000", manager.Purchase500k);
        Product(shop, "Coins2500k", "coins_2500000", manager.Purchase2500k);
        om.shopautoclick = Product(shop, "AutoTap", "autotap", manager.Purchaseautoclick);
        // NoAds appears twice, here and in the settings window, and both call Purchasenoads. The
        // two buttons are kept as shopnoads and shopnoads2.
        om.shopnoads = Product(shop, "NoAds", "noads", manager.Purchasenoads);
        Button(shop, "Close", manager.CloseMessage);

        Transform settings = Make("SettingsWindow", messages.transform).transform;
        // The manager keeps the button's Image, and an Icon child is added under it.
        om.sound = Button(settings, "Sound", sound.Soundon).GetComponent<Image>();
        Add<Image>("Icon", om.sound.transform);
        om.music = Button(settings, "Music", sound.Musicon).GetComponent<Image>();
        Add<Image>("Icon", om.music.transform);
        om.shopnoads2 = Product(settings, "NoAds", "noads", manager.Purchasenoads);
        // Needs om.Chests filled above, since the button calls a method of the first chest.
        Button(settings, "Odds", om.Chests[0].CheckChanseDropTest);
        Button(settings, "Close", manager.CloseMessage);

        Transform guide = Make("GuideWindow", messages.transform).transform;
        om.guideScreen = Add<Image>("GuideScreen", guide);
        Button(guide, "Next", newbie.nextScreen);

        Transform video = Make("VideoWindow", messages.transform).transform;
        Button(video, "Watch", manager.ShowVideoReward);
        Button(video, "Close", manager.CloseMessage);
        // Runs after every window exists, so all start hidden while Messages itself stays active.
        for (int i = 0; i < messages.transform.childCount; i++)
        {
            messages.transform.GetChild(i).gameObject.SetActive(false);
        }

        Transform menu = Panel("Menu", canvas, om);
        // The numbers 4 and 5 equal the child indices of ShopWindow and SettingsWindow under
        // Messages.
        Button(menu, "Shop", () => manager.OpenMessage(4));
        Button(menu, "Settings", () => manager.OpenMessage(5));

        Transform prefabs = Make("Prefabs", null).transform;
        om.DmgTextPrefab = Popup("DamageText", prefabs);
        om.PayTextPrefab = Popup("PayText", prefabs);
        om.PrefabItemMod = Item("ItemMod", prefabs);
        om.PrefabItemWeapon = Item("ItemWeapon", prefabs);
        // The templates are built first and then hidden with their root. That root is left out of
        // Roots, so neither Show nor Find reaches them.
        prefabs.gameObject.SetActive(false);
        // Set last. Find and Show read Roots, so they need Build to have run.
        Roots = new[] { cameraObject.transform, canvas };
        return start;
    }

    /// <summary>
    /// The object with that name, or that path's last names; an active one first.
    /// </summary>
    public static GameObject Find(string path)
    {
        // A slash path like Cell3/Slot3 matches an object named Slot3 whose parent is named Cell3;
        // a single name matches at any depth.
        string[] names = path.Split('/');
        GameObject found = null;
        foreach (Transform root in Roots)
        {
            // The best match so far is passed through both roots, so the active-first rule spans
            // the camera and the canvas.
            found = Search(root, names, found);
        }
        return found;
    }

    /// <summary>
    /// The camera and the canvas: what the screen shows.
    /// </summary>
    public static Transform[] Roots { get; private set; }

    static GameObject Search(Transform t, string[] names, GameObject found)
    {
        bool match = true;
        Transform step = t;
        // Compares names from last to first while stepping up through parents. A path longer than
        // the chain of ancestors reaches null and fails.
        for (int i = names.Length - 1; i >= 0 && match; i--, step = step == null ? null : step.parent)
        {
            match = step != null && step.name == names[i];
        }
        // The first match in depth-first order wins, except that an inactive one gives way to the
        // first active match found later. An active match never gives way to another.
        if (match && (found == null || (!found.activeInHierarchy && t.gameObject.activeInHierarchy)))
        {
            found = t.gameObject;
        }
        for (int i = 0; i < t.childCount; i++)
        {
            found = Search(t.GetChild(i), names, found);
        }
        return found;
    }

    /// <summary>
    /// SoundStart, StartParticle, Damage once per unit of ammo, then End.
    /// </summary>
    static AnimationClip WeaponClip(int ammo)
    {
        AnimationClip clip = new AnimationClip();
        clip.AddEvent(new AnimationEvent { time = 0f, functionName = "SoundStart" });
        clip.AddEvent(new AnimationEvent { time = 0.2f, functionName = "StartParticle" });
        // For example, ammo 3 gives Damage at 0.4, 0.5 and 0.6 and End at 0.9, while ammo 0 gives
        // no Damage and End at 0.6.
        for (int i = 0; i < ammo; i++)
        {
            clip.AddEvent(new AnimationEvent { time = 0.4f + 0.1f * i, functionName = "Damage" });
        }
        clip.AddEvent(new AnimationEvent { time = 0.6f + 0.1f * ammo, functionName = "End" });
        return clip;
    }

    static GameObject Make(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        // A null parent leaves the object at the root.
        g.transform.SetParent(parent);
        return g;
    }

    static T Add<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    static Button Button(Transform parent, string name, UnityAction onClick)
    {
        GameObject g = Make(name, parent);
        // Every button gets an Image first, so it has a Graphic whose colour the listing can show.
        g.AddComponent<Image>();
        Button button = g.AddComponent<Button>();
        if (onClick != null)
        {
            // A persistent listener, as the inspector stores one; a null action leaves the button
            // with none.
            UnityEventTools.AddPersistentListener(button.onClick, onClick);
        }
        return button;
    }

    /// <summary>
    /// A shop button: it asks the store for the product and runs the handler when it was paid for.
    /// </summary>
    static Button Product(Transform parent, string name, string productId, UnityAction paid)
    {
        // The lambda keeps productId and paid, so each button asks for its own product.
        return Button(parent, name, () =>
        {
            if (AppStore.Buy(productId))
            {
                paid();
            }
        });
    }

    static Transform Panel(string name, Transform canvas, ObjectManager om)
    {
        GameObject panel = Make(name, canvas);
        om.AllInterface.Add(panel);
        return panel.transform;
    }

    /// <summary>
    /// A ScrollRect, its viewport and the content that MoveWeapon animates.
    /// </summary>
    static MoveWeapon ScrollList(string name, Transform parent, bool vertical, float distance, out Transform content)
    {
        GameObject list = Make(name, parent);
        ScrollRect scroll = list.AddComponent<ScrollRect>();
        // Content sits under Viewport, so its path is NAME/Viewport/Content. It is handed back
        // through content for the caller's cells.
        content = Make("Content", Make("Viewport", list.transform).transform).transform;
        scroll.content = content;
        MoveWeapon move = list.AddComponent<MoveWeapon>();
        move.Scroll = scroll;
        move.content = content.gameObject;
        move.Vertical = vertical;
        move.distance = distance;
        move.time = 0.3f;
        // Both lists share maxid 9, stack 3 and a move time of 0.3.
        move.maxid = 9;
        move.stack = 3;
        // MoveWeapon hears every scroll change through ValueChange.
        scroll.onValueChanged.AddListener(move.ValueChange);
        return move;
    }

    static GameObject Popup(string name, Transform parent)
    {
        GameObject popup = Make(name, parent);
        popup.AddComponent<Text>();
        popup.AddComponent<DamageBossText>();
        return popup;
    }

    /// <summary>
    /// Icon and Count are children 0 and 1 of the item's root, which holds an Image.
    /// </summary>
    static GameObject Item(string name, Transform parent)
    {
        GameObject item = Make(name, parent);
        item.AddComponent<Image>();
        Add<Image>("Icon", item.transform);
        Add<Text>("Count", item.transform);
        return item;
    }
}
