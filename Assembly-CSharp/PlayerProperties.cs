/*
 * Keeps the player's ammo, armour, grenade and health values, which Start and
 * resetPlayerProperties set to the same fixed defaults. loadPlayerProperties reads the saved gun
 * choice, shows the matching gun object and hides the other, and passes the choice to
 * PlayerRotation through SelWeapon.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerProperties : MonoBehaviour
{
	public void Start()
	{
		this.playerAmmos = 30;
		this.playerArmorPower = 0;
		this.playerGernadesHave = 0;
		this.playerHealth = 999f;
	}

	public void resetPlayerProperties()
	{
		this.playerAmmos = 30;
		this.playerArmorPower = 0;
		this.playerGernadesHave = 0;
		this.playerHealth = 999f;
	}

	public void savePlayerProperties()
	{
		MonoBehaviour.print("savePlayerProperties");
	}

	public void loadPlayerProperties()
	{
		// A stored 1 selects GunTT. Any other value, including the 0 that GetInt returns when the
		// key is absent, selects GunMachine.
		if (PlayerPrefs.GetInt("SelectedGun") == 1)
		{
			this.SPlayerRotation.SelWeapon = 1;
			this.GunTT.SetActive(true);
			this.GunMachine.SetActive(false);
		}
		else if (PlayerPrefs.GetInt("SelectedGun") == 2)
		{
			this.SPlayerRotation.SelWeapon = 2;
			this.GunMachine.SetActive(true);
			this.GunTT.SetActive(false);
		}
		else
		{
			this.SPlayerRotation.SelWeapon = 2;
			this.GunMachine.SetActive(true);
			this.GunTT.SetActive(false);
		}
	}

	public PlayerRotation SPlayerRotation;

	public GameObject GunTT;

	public GameObject GunMachine;

	public GameObject RL;

	public int playerAmmos;

	public int playerArmorPower;

	public int playerGernadesHave;

	public float playerHealth;
}
