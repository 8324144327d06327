/*
 * Links the player's saved attributes and equipment to the battle Character and the experience
 * bar. It works out weapon damage, shield rolls, critical hits and defense from PlayerAtributes
 * and AllItems. GainExp feeds experience into the bar, raises the level when the bar fills and
 * asks GameControll to pause for the level-up screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Player : MonoBehaviour {

	public BarScript barScriptExperience;
	public Text txtLevel;
	public GameControll gameControll;
	public Character character;
	public Image imgShield;

	private Image image;
	private PlayerAtributes playerAtributes;	
	private AllItems allItems;


	private void Awake()
	{
		
		character = GetComponent<Character>();

		playerAtributes = GameObject.FindGameObjectWithTag("PlayerAtributes").GetComponent<PlayerAtributes>();		
		allItems = GameObject.FindGameObjectWithTag("AllSwords").GetComponent<AllItems>();

		image = transform.GetChild(0).GetChild(0).GetChild(0).GetComponent<Image>();
	}
	private void Start()
	{
		barScriptExperience.InitLife(GetExpLevel(playerAtributes.level+1), playerAtributes.experience, GetExpLevel(playerAtributes.level));
		character.SetUpAtributes(playerAtributes.strength, playerAtributes.agility,playerAtributes.vitality, GetWeaponDamage());

		character.InitLifeBar(playerAtributes.curLife, playerAtributes.level * 2);

		txtLevel.text = "Level: " + playerAtributes.level;
		image.sprite = allItems.allSwords[playerAtributes.curSword].sprite;
		imgShield.sprite = allItems.allShields[playerAtributes.curShield].sprite;
	}
	/// <summary>
	/// Adds the sword's base damage to its swords entry minus 1, so base 10 with an entry of 3
	/// gives 12.
	/// </summary>
	public int GetWeaponDamage()
	{
		return (allItems.allSwords[playerAtributes.curSword].damage + 
			   (playerAtributes.swords[playerAtributes.curSword] - 1));
	}

	/// <summary>
	/// Gives the total experience needed to reach a level: level 1 needs 0, level 2 needs 50, level
	/// 3 needs 100 and level 4 needs 200.
	/// </summary>
	private long GetExpLevel(long level)
	{
		return (25 * (level * level * level - 6 * (level * level) + 17 * level - 12)) / 3;
	}
	public void ResetExpLevel()
	{
		playerAtributes.experience = GetExpLevel(playerAtributes.level);
	}
	public void UpdateWeaponDamage()
	{
		character.damage = allItems.allSwords[playerAtributes.curSword].damage + 
			   (playerAtributes.swords[playerAtributes.curSword] - 1);
	}
	public void InitExpBar()
	{
		barScriptExperience.InitLife(GetExpLevel(playerAtributes.level+1), playerAtributes.experience, GetExpLevel(playerAtributes.level));
		character.SetUpAtributes(playerAtributes.strength, playerAtributes.agility, playerAtributes.vitality, GetWeaponDamage());

		character.InitLifeBar(playerAtributes.level * 2);

		txtLevel.text = "Level: " + playerAtributes.level;
	}

	public int GetShieldDefense()
	{
		return UnityEngine.Random.Range(0, allItems.allShields[playerAtributes.curShield].defense + 5 * (playerAtributes.shields[playerAtributes.curShield] - 1));
	}

	public bool GainExp(long exp)
	{		
		playerAtributes.experience += exp;
		// The bar runs from this level's threshold to the next, so overflow means a level-up; for
		// example, at level 2 (50 to 100) with 90 and a gain of 25, excesso is 15, experience is
		// set to 100, the level becomes 3 and the 15 is fed back to end at 115.
		if (barScriptExperience.Heal(exp))
		{
			long excesso = barScriptExperience.life.excesso;
			playerAtributes.experience -= excesso;
			playerAtributes.level++;
			barScriptExperience.InitLife(GetExpLevel(playerAtributes.level+1), playerAtributes.experience, GetExpLevel(playerAtributes.level));
			gameControll.OnLevelUpPause();

			if (excesso > 0)
				GainExp(excesso);
			return true;
		}
		return false;
	}

	public int GetCritcDamage(int damage)
	{		
		// The chance is critcChance tenths of a percent, so 100 gives 10%, and the multiplier is 2
		// plus 0.03 per critcMultiply point, truncated to int.
		if (UnityEngine.Random.Range(0.0f, 100.0f) < playerAtributes.critcChance * 0.1)
		{
			damage = (int)(damage * (2 + playerAtributes.critcMultiply * 0.03f));
		}

		return damage;
	}

	public float GetDefense()
	{
		// defenseChance 100 gives a 50% chance of returning defense times 0.005, which is 0.5 at
		// defense 100; otherwise the result is 0.
		if (UnityEngine.Random.Range(0.0f, 100.0f) < playerAtributes.defenseChance * 0.5)
		{
			return playerAtributes.defense * 0.005f;
		}
		return 0;
	}
}
