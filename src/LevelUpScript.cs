/*
 * Runs the level-up screen, where unspent attribute points are handed out and then committed to
 * the shared PlayerAtributes component. OnLevelUp opens a round by adding the new points to the
 * pool and clearing the pending increments. Add and DisAdd then move single points between the
 * pool and seven pending counters, redraw the labels and toggle the cap and exit buttons. CloseAba
 * adds the pending counters onto PlayerAtributes. Agility, defense, defense chance and critical
 * chance are capped so that base plus pending never passes 100.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelUpScript : MonoBehaviour
{
	public GameControll gameControll;
	public GameObject btnExit;
	public GameObject[] btns;
	public Text textTitle, textAtributes;

	private PlayerAtributes playerAtributes;

	/// <summary>
	/// atributos is the unspent pool, and qtd is the pool size at the start of the round, which is
	/// the ceiling for refunds; the other seven hold pending increments, shown as "base + pending"
	/// until CloseAba adds them.
	/// </summary>
	private int atributos,strength, vitality, agility, defense, defenseChance, critcChance, critcMultiply, qtd;
	private void Awake()
	{		
		playerAtributes = GameObject.FindGameObjectWithTag("PlayerAtributes").GetComponent<PlayerAtributes>();
	}
	public void OnLevelUp(int qtd)
	{		
		// Adding instead of assigning carries unspent points from an earlier round into this one,
		// and qtd takes that total so DisAdd can refund every point spent this round.
		atributos += qtd;
		this.qtd = atributos;
		// CloseAba leaves the pending counters as they are, so this reset is what keeps one
		// round's increments from being added to PlayerAtributes again on the next close.
		strength = 0; vitality = 0; agility = 0; defense = 0; defenseChance = 0; critcChance = 0; critcMultiply = 0;

		btnExit.SetActive(false);
		
		textTitle.text = "Atributes: " + atributos.ToString();
		textAtributes.text = "Level: " + playerAtributes.level + "\nStrength: " + playerAtributes.strength + " + " + strength +
							"\nVitality: " + playerAtributes.vitality + " + " + vitality + "\nAgility: " + playerAtributes.agility + " + " + agility +
							"\nDefense: " + playerAtributes.defense + " + " + defense + "\nDefense Chance: " + playerAtributes.defenseChance + " + " + defenseChance +"\nCritical Chance: " +
							playerAtributes.critcChance + " + " + critcChance + "\nCritical Multiply: " + playerAtributes.critcMultiply + " + " + critcMultiply;

		// Buttons 0 to 3 belong to agility, defense, defense chance and critical chance; a stat
		// whose base is already 100 cannot take more points.
		if (playerAtributes.agility == 100) btns[0].SetActive(false);
		if (playerAtributes.defense == 100) btns[1].SetActive(false);
		if (playerAtributes.defenseChance == 100) btns[2].SetActive(false);
		if (playerAtributes.critcChance == 100) btns[3].SetActive(false);
	}

	public void Add(int type)
	{		
		// With an empty pool nothing happens; type selects the stat as 0 strength, 1 vitality, 2
		// agility, 3 defense, 4 defense chance, 5 critical chance and 6 critical multiply, and any
		// other value spends nothing.
		if (atributos > 0)
		{
			bool test = false;

			switch (type)
			{
				case 0: test = true; strength++; break;
				case 1: test = true; vitality++; break;
				case 2:
					// A point is allowed only while base plus pending is below 100; for example,
					// with base 98 the first point gives 99, the second gives 100 and hides
					// btns[0], and a third is refused with test left false.
					if (playerAtributes.agility < 100 - agility)
					{
						test = true; agility++;
						if (playerAtributes.agility + agility == 100) btns[0].SetActive(false);
						else if (btns[0].activeSelf == false) btns[0].SetActive(true);
					}
					break;
				case 3:
					if (playerAtributes.defense < 100 - defense)
					{
						test = true; defense++;
						if (playerAtributes.defense + defense == 100) btns[1].SetActive(false);
						else if (btns[1].activeSelf == false) btns[1].SetActive(true);
					}
					break;
				case 4:
					if (playerAtributes.defenseChance < 100 - defenseChance)
					{
						test = true; defenseChance++;
						if (playerAtributes.defenseChance + defenseChance == 100) btns[2].SetActive(false);
						else if (btns[2].activeSelf == false) btns[2].SetActive(true);
					}
					break;
				case 5:
					if (playerAtributes.critcChance < 100 - critcChance)
					{
						test = true; critcChance++;
						if (playerAtributes.critcChance + critcChance == 100) btns[3].SetActive(false);
						else if (btns[3].activeSelf == false) btns[3].SetActive(true);
					}
					break;
				case 6: test = true; critcMultiply++; break;
				default: break;
			}

			// test is set only when a point was really placed, so a refused or unknown type leaves
			// the pool and labels unchanged.
			if (test)
			{
				atributos--;
				textTitle.text = "Atributes: " + atributos.ToString();
				textAtributes.text = "Level: " + playerAtributes.level + "\nStrength: " + playerAtributes.strength + " + " + strength +
							"\nVitality: " + playerAtributes.vitality + " + " + vitality + "\nAgility: " + playerAtributes.agility + " + " + agility +
							"\nDefense: " + playerAtributes.defense + " + " + defense + "\nDefense Chance: " + playerAtributes.defenseChance + " + " + defenseChance + "\nCritical Chance: " +
							playerAtributes.critcChance + " + " + critcChance + "\nCritical Multiply: " + playerAtributes.critcMultiply + " + " + critcMultiply;

				// The exit appears only once every point is spent.
				if (atributos == 0)
					btnExit.SetActive(true);
			}
		}
	}
	public void DisAdd(int type)
	{
		// A refund needs at least one point spent this round, and the chosen counter must be at
		// least 1, so no stat drops below its base.
		if (atributos < qtd)
		{
			bool test = false;

			switch (type)
			{
				case 0: if (strength >= 1) { strength--; test = true; }; break;
				case 1: if (vitality >= 1) { vitality--; test = true; }; break;
				case 2:
					if (agility >= 1)
					{
						// This check runs before the decrement: if the stat was sitting at 100,
						// stepping back below the cap makes its button usable again.
						if (playerAtributes.agility + agility == 100) btns[0].SetActive(true);
						agility--; test = true;
					}
					break;
				case 3:
					if (defense >= 1)
					{
						if (playerAtributes.defense + defense == 100) btns[1].SetActive(true);
						defense--; test = true;
					}
					break;
				case 4:
					if (defenseChance >= 1)
					{
						if (playerAtributes.defenseChance + defenseChance == 100) btns[2].SetActive(true);
						defenseChance--; test = true;
					}
					break;
				case 5:
					if (critcChance >= 1)
					{
						if (playerAtributes.critcChance + critcChance == 100) btns[3].SetActive(true);
						critcChance--; test = true;
					}
					break;
				case 6: if (critcMultiply >= 1) { critcMultiply--; test = true; }; break;

				default: break;
			}

			if (test)
			{
				atributos++;
				textTitle.text = "Atributes: " + atributos.ToString();
				textAtributes.text = "Level: " + playerAtributes.level + "\nStrength: " + playerAtributes.strength + " + " + strength +
							"\nVitality: " + playerAtributes.vitality + " + " + vitality + "\nAgility: " + playerAtributes.agility + " + " + agility +
							"\nDefense: " + playerAtributes.defense + " + " + defense + "\nDefense Chance: " + playerAtributes.defenseChance + " + " + defenseChance + "\nCritical Chance: " +
							playerAtributes.critcChance + " + " + critcChance + "\nCritical Multiply: " + playerAtributes.critcMultiply + " + " + critcMultiply;

				// Going from 0 to 1 unspent point hides the exit again, so the screen cannot be
				// left with points still in the pool.
				if (atributos == 1)
					btnExit.SetActive(false);
			}
		}
	}
	public void CloseAba(bool isGame)
	{
		// This commits the pending increments; with isGame false only the commit happens, and
		// GameControll is not asked to unpause.
		playerAtributes.strength += strength;
		playerAtributes.vitality += vitality;
		playerAtributes.agility += agility;
		playerAtributes.defense += defense;
		playerAtributes.defenseChance += defenseChance;
		playerAtributes.critcChance += critcChance;
		playerAtributes.critcMultiply += critcMultiply;

		if (isGame)
			gameControll.OnLevelUpUnPause();
	}
}
