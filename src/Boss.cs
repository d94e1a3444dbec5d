/*
 * Keeps ten boss records, tracks which one is on screen and which are unlocked, and drives the
 * boss image, background, health text and health bar. Initialize must run first: it builds the
 * records in id order, so a record's list index equals its id, and then shows boss 0. LoadBoss
 * then restores saved health into those records. Hit and HitWeapon lower the current boss's health
 * and redraw the text and bar; at 0 they call Dead. Dead pays the reward, marks the boss dead,
 * moves to the next boss, refreshes the selection pictures and saves the game.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Boss : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}

	public bool GetDead()
	{
		// Reads the current record only; GetHp(int) is the one getter here that can read any boss
		// by id.
		return this.lboss[this.nowId].dead;
	}

	public void loadNowBoss(int id)
	{
		// openid only rises here, so reopening an earlier boss never locks later ones.
		if (id > this.openid)
		{
			this.openid = id;
		}
		this.nowId = id;
		Debug.Log(this.nowId);
		this.Fon.sprite = Resources.Load<Sprite>(this.lboss[this.nowId].patchImgFon);
		// A dead boss gets the shared grave background, a hidden boss image, the grave image with
		// its name, and touch input turned off. A living boss gets the reverse, so switching
		// between the two states always sets both images.
		if (this.lboss[this.nowId].dead)
		{
			this.Fon.sprite = Resources.Load<Sprite>(this.deadFon);
			this.boss.gameObject.SetActive(false);
			this.strt.objectmanager.Rip.gameObject.SetActive(true);
			this.strt.objectmanager.Rip.sprite = Resources.Load<Sprite>(this.lboss[this.nowId].patchImgDeath);
			this.strt.objectmanager.RipText.text = this.lboss[this.nowId].name;
			this.strt.touch.setBool(false);
		}
		else
		{
			this.boss.sprite = Resources.Load<Sprite>(this.lboss[this.nowId].patchImgNormal);
			this.strt.touch.setBool(true);
			this.boss.gameObject.SetActive(true);
			this.strt.objectmanager.Rip.gameObject.SetActive(false);
			this.Fon.sprite = Resources.Load<Sprite>(this.lboss[this.nowId].patchImgFon);
		}
		// Runs after the branch so the text and bar show the boss just chosen; moveboss gets the
		// id last.
		this.restart();
		this.strt.objectmanager.moveboss.setId(this.nowId);
	}

	/// <summary>
	/// Restores one boss from saved health. Health of zero or less counts as a kill: it is clamped
	/// to 0, the boss is marked dead and the next id is opened. For example, a save with boss 2 at
	/// -40 gives hpNow 0, dead true and openid 3.
	/// </summary>
	public void LoadBoss(int id, int hpnow)
	{
		// openid is overwritten with id + 1 rather than raised, so the call order matters. If
		// bosses 0 and 1 are dead and are loaded in rising order, openid ends at 2. Nothing on
		// screen changes here; loadNowBoss or restart must run to show the restored health.
		if (hpnow <= 0)
		{
			hpnow = 0;
			this.openid = id + 1;
			this.lboss[id].dead = true;
		}
		this.lboss[id].hpNow = hpnow;
	}

	public Vector3 getPosWeapon(int idweapon)
	{
		// Each record holds ten positions from setboss, so valid weapon ids are 0 to 9.
		return this.lboss[this.nowId].PosWeaponstart[idweapon];
	}

	public int GetHp()
	{
		return this.lboss[this.nowId].hpNow;
	}

	public int GetHp(int id)
	{
		return this.lboss[id].hpNow;
	}

	public int GetId()
	{
		return this.nowId;
	}

	/// <summary>
	/// ChangeImg1 and ChangeImg2 swap the current boss between its normal and attack sprites.
	/// </summary>
	public void ChangeImg1()
	{
		this.boss.sprite = Resources.Load<Sprite>(this.lboss[this.nowId].patchImgNormal);
	}

	public void ChangeImg2()
	{
		this.boss.sprite = Resources.Load<Sprite>(this.lboss[this.nowId].patchImgAttack);
	}

	public void Initialize()
	{
		this.lboss = new List<OneBoss>();
		// Runs from 0 to maxid inclusive, so with maxid 9 there are ten records. Passing -1 leaves
		// each boss at full health.
		for (int i = 0; i < this.maxid + 1; i++)
		{
			this.setboss(i, -1);
		}
		// Overwrites any nowId set before, so saved health should be restored with LoadBoss after
		// this call and shown with loadNowBoss.
		this.loadNowBoss(0);
	}

	public void restart()
	{
		this.hp.text = this.strt.MoneyFormat(this.lboss[this.nowId].hpNow);
		// Bar width is health over max; for example 15000 of 20000 gives a scale of 0.75. Health is
		// cast to float, so the result isn't cut to 0 by integer division.
		this.hpbar.transform.localScale = new Vector3((float)this.lboss[this.nowId].hpNow / this.lboss[this.nowId].hpMax, 1f, 1f);
		this.Name.text = this.lboss[this.nowId].name;
	}

	public void Hit(float damage, float power)
	{
		// The cast cuts the fraction, so 12.9 damage removes 12. A negative damage heals, and the
		// check below keeps health at hpMax: 4990 healed by 50 in a 5000 record stops at 5000.
		this.lboss[this.nowId].hpNow -= (int)damage;
		if (this.lboss[this.nowId].hpNow > this.lboss[this.nowId].hpMax)
		{
			this.lboss[this.nowId].hpNow = this.lboss[this.nowId].hpMax;
		}
		this.hp.text = this.strt.MoneyFormat(this.lboss[this.nowId].hpNow);
		this.hpbar.transform.localScale = new Vector3((float)this.lboss[this.nowId].hpNow / this.lboss[this.nowId].hpMax, 1f, 1f);
		this.SpawnDmgText((int)damage, power);
		this.strt.soundm.SoundAttack();
		// Unlike HitWeapon, health isn't floored at 0 here. For example, 300 hit by 450 leaves
		// -150 stored, which still counts as a kill. This path also plays the attack sound, which
		// HitWeapon does not.
		if (this.lboss[this.nowId].hpNow <= 0)
		{
			this.Dead();
		}
	}

	public void HitWeapon(float damage, float power)
	{
		this.lboss[this.nowId].hpNow -= (int)damage;
		if (this.lboss[this.nowId].hpNow > this.lboss[this.nowId].hpMax)
		{
			this.lboss[this.nowId].hpNow = this.lboss[this.nowId].hpMax;
		}
		// The floor keeps the text and bar at 0: 300 hit by 450.7 becomes -150, then 0, and Dead
		// runs.
		if (this.lboss[this.nowId].hpNow < 0)
		{
			this.lboss[this.nowId].hpNow = 0;
		}
		this.hp.text = this.strt.MoneyFormat(this.lboss[this.nowId].hpNow);
		this.hpbar.transform.localScale = new Vector3((float)this.lboss[this.nowId].hpNow / this.lboss[this.nowId].hpMax, 1f, 1f);
		this.SpawnDmgText((int)damage, power);
		if (this.lboss[this.nowId].hpNow <= 0)
		{
			this.Dead();
		}
	}

	public void Dead()
	{
		// The reward and dead flag are set before the next load, so loadNowBoss sees the flag.
		// Killing the last boss (nowId 9) reloads boss 9, which then shows the grave.
		this.strt.player.Addmoney(this.lboss[this.nowId].reward);
		this.lboss[this.nowId].dead = true;
		if (this.nowId < this.maxid)
		{
			this.loadNowBoss(this.nowId + 1);
		}
		else if (this.nowId == this.maxid)
		{
			this.loadNowBoss(this.nowId);
		}
		// IniDead comes after loadNowBoss, so the openid it reads is already raised. Killing boss
		// 2 loads boss 3, sets openid to 3, and leaves picture 3 untinted. Saving comes last so
		// the dead flag and openid are stored.
		this.IniDead();
		this.strt.savemanager.SaveGame();
	}

	public void IniDead()
	{
		// Every dead boss's picture gets the second child of its parent switched on. picBoss needs
		// at least as many entries as lboss.
		for (int i = 0; i < this.lboss.Count; i++)
		{
			if (this.lboss[i].dead)
			{
				Debug.Log(this.lboss[i].hpNow);
				this.strt.objectmanager.picBoss[i].transform.parent.GetChild(1).gameObject.SetActive(true);
			}
		}
		for (int j = 0; j < this.lboss.Count; j++)
		{
			// Bosses above openid are tinted black and the rest white. With openid 3, pictures 4
			// to 9 turn black.
			if (j > this.openid)
			{
				this.strt.objectmanager.picBoss[j].color = new Color(0f, 0f, 0f);
			}
			else
			{
				this.strt.objectmanager.picBoss[j].color = new Color(1f, 1f, 1f);
			}
		}
	}

	private void SpawnDmgText(int dmg, float power)
	{
		// Takes a free text object from objectmanager and offsets it at random on both axes. The
		// int Range excludes its upper bound, so 301 gives offsets from -300 to 300.
		this.strt.objectmanager.Checkfreedmg().GetComponent<DamageBossText>().StartDMG(dmg, power, new Vector3(UnityEngine.Random.Range(-300, 301), UnityEngine.Random.Range(-300, 301), 0f));
	}

	private void setboss(int _id, int hp)
	{
		// Each case appends one record with fixed health, reward, name, sprite paths and ten
		// weapon start positions. Cases come in id order, so the new record lands at index _id. In
		// every case the reward is a tenth of hpMax, e.g. 5000 health pays 500.
		switch (_id)
		{
		case 0:
			// Count - 1 names the record just appended, so each field below is set on the new
			// boss.
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 5000;
			this.lboss[this.lboss.Count - 1].hpNow = 5000;
			this.lboss[this.lboss.Count - 1].reward = 500;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Слендер";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Слендер1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Слендер2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/1";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/1";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 1030f, 0f),
				new Vector3(669f, -569f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 1:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 20000;
			this.lboss[this.lboss.Count - 1].hpNow = 20000;
			this.lboss[this.lboss.Count - 1].reward = 2000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Бенди";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Бенди1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Бенди2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/2";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/2";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 900f, 0f),
				new Vector3(669f, -600f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 2:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 100000;
			this.lboss[this.lboss.Count - 1].hpNow = 100000;
			this.lboss[this.lboss.Count - 1].reward = 10000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Чаки";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Чаки1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Чаки2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/3";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/3";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 900f, 0f),
				new Vector3(669f, -750f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 3:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 250000;
			this.lboss[this.lboss.Count - 1].hpNow = 250000;
			this.lboss[this.lboss.Count - 1].reward = 25000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Фредди";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Фредди1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Фредди2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/4";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/4";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 1030f, 0f),
				new Vector3(669f, -569f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 4:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 750000;
			this.lboss[this.lboss.Count - 1].hpNow = 750000;
			this.lboss[this.lboss.Count - 1].reward = 75000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Рейк";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Рейк1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Рейк2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/5";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/5";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(-100f, 950f, 0f),
				new Vector3(510f, -569f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(-150f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 5:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 1000000;
			this.lboss[this.lboss.Count - 1].hpNow = 1000000;
			this.lboss[this.lboss.Count - 1].reward = 100000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Бабадук";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Бабадук1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Бабадук2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/6";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/6";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 1030f, 0f),
				new Vector3(669f, -569f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 6:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 2500000;
			this.lboss[this.lboss.Count - 1].hpNow = 2500000;
			this.lboss[this.lboss.Count - 1].reward = 250000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Самара Морган";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Самара1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Самара2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/7";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/7";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 1030f, 0f),
				new Vector3(669f, -569f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 7:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 5000000;
			this.lboss[this.lboss.Count - 1].hpNow = 5000000;
			this.lboss[this.lboss.Count - 1].reward = 500000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Джефф Убийца";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Джефф1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Джефф2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/8";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/8";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 1030f, 0f),
				new Vector3(669f, -569f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 8:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 10000000;
			this.lboss[this.lboss.Count - 1].hpNow = 10000000;
			this.lboss[this.lboss.Count - 1].reward = 1000000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Пеннивайз";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Пеннивайз1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Пеннивайз2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/9";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/9";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 1030f, 0f),
				new Vector3(669f, -569f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		case 9:
			this.lboss.Add(new OneBoss());
			this.lboss[this.lboss.Count - 1].hpMax = 50000000;
			this.lboss[this.lboss.Count - 1].hpNow = 50000000;
			this.lboss[this.lboss.Count - 1].reward = 5000000;
			this.lboss[this.lboss.Count - 1].id = _id;
			this.lboss[this.lboss.Count - 1].name = "Люцифер";
			this.lboss[this.lboss.Count - 1].patchImgNormal = "Content/Boss/Дьявол1";
			this.lboss[this.lboss.Count - 1].patchImgAttack = "Content/Boss/Дьявол2";
			this.lboss[this.lboss.Count - 1].patchImgDeath = "Content/гробики/10";
			this.lboss[this.lboss.Count - 1].patchImgFon = "Content/Фоны/10";
			this.lboss[this.lboss.Count - 1].InitializeWeaponStart(new List<Vector3>
			{
				new Vector3(0f, 1030f, 0f),
				new Vector3(669f, -569f, 0f),
				new Vector3(340f, 660f, 0f),
				new Vector3(0f, 665f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f),
				new Vector3(0f, 0f, 0f)
			});
			break;
		default:
			break;
		}
		// Only positive values replace the full health; zero or less leaves hpNow at hpMax.
		if (hp > 0)
		{
			// Indexes by _id, which relies on the record having been added at that index above.
			this.lboss[_id].hpNow = hp;
		}
		// Sets the text to this component's object name. restart then replaces it with the current
		// boss's name.
		this.Name.text = this.name;
		// restart shows lboss[nowId], not necessarily the record just added. While Initialize runs
		// from nowId 0, boss 0 is the one redrawn.
		this.restart();
	}

	/// <summary>
	/// Index equals boss id, 0 to maxid. Entries are changed in place for health and the dead flag.
	/// </summary>
	private List<OneBoss> lboss;

	/// <summary>
	/// The boss on screen. Every single-boss getter, Hit and HitWeapon act on lboss[nowId].
	/// </summary>
	private int nowId;

	public StartManager strt;

	public Text Name;

	public Text hp;

	public GameObject hpbar;

	public Image Fon;

	public Image boss;

	/// <summary>
	/// The highest unlocked id. IniDead colours pictures up to this value white, and loadNowBoss,
	/// LoadBoss and Dead can change it.
	/// </summary>
	public int openid;

	/// <summary>
	/// The last valid id. The list holds maxid + 1 records, and Dead stops advancing at this value.
	/// </summary>
	private int maxid = 9;

	/// <summary>
	/// Background shown while the current boss is dead, in place of that boss's own background.
	/// </summary>
	private string deadFon = "Content/гробики/11";
}
