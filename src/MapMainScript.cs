/*
 * Drives the phase-selection map. It shows or hides phases in four regions from the player's level
 * and the boss flags in MapSave, moves the marker to the chosen phase and lists that phase's
 * monsters. Phases are numbered in one running sequence, region by region, and region-local child
 * indices are turned into that number for fasesMinLevel, the dot markers and curFase. Start
 * positions the map, lays out the phases and places the marker, which also fills the monster
 * panel. OnFight saves the progress held in MapSave before loading the fight scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MapMainScript : MonoBehaviour {

	public Transform trMarcadpr;
	public GameObject goOnTutorial;

	public GameObject[] gosMonsters;

	private Transform trDots;

	private PlayerAtributes playerAtributes;
	private AllItems allItems;
	private AllMonsters allMonsters;
	private MapSave mapSave;	


	/// <summary>
	/// The four region containers are children 6 to 9 of the first child, and each holds that
	/// region's phases in order.
	/// </summary>
	private Transform[] trParents;

	private void Awake()
	{
		mapSave = GameObject.FindGameObjectWithTag("MapSave").GetComponent<MapSave>();
		playerAtributes = PlayerAtributes.Instance;
		allMonsters = GameObject.FindGameObjectWithTag("AllMonsters").GetComponent<AllMonsters>();
		allItems = AllItems.Instance;
		

		trParents = new Transform[4];

		trDots = transform.GetChild(0).GetChild(5);

		trParents[0] = transform.GetChild(0).GetChild(6);
		trParents[1] = transform.GetChild(0).GetChild(7);
		trParents[2] = transform.GetChild(0).GetChild(8);
		trParents[3] = transform.GetChild(0).GetChild(9);

		if (playerAtributes.tutorial == 1)
		{
			goOnTutorial.SetActive(true);
		}
	}
	void Start ()
	{
		SetIniTrPosition();
		SetUpMapFases();

		// MapSave outlives scene loads, so this count grows with each visit to the map; it passes
		// 3 on the fourth visit, which shows a video ad and resets the count to 0.
		mapSave.qtdXFase++;
		if (mapSave.qtdXFase > 3)
		{
			AdManager.Instance.ShowVideoAd();
			mapSave.qtdXFase = 0;
		}
	}
	private void SetUpMapFases()
	{
		// index is not reset between the loops, so it carries the running phase number used by
		// fasesMinLevel and the dots.
		int index = 0;
		for(int i = 0; i < trParents[0].childCount; i++)
		{			
			if (mapSave.fasesMinLevel[index] > playerAtributes.level)
			{
				trParents[0].GetChild(i).gameObject.SetActive(false);
				trDots.GetChild(index).gameObject.SetActive(false);
			}
			index++;
		}
		for (int i = 0; i < trParents[1].childCount; i++)
		{
			// Regions 1 to 3 also stay hidden until bossConclude flags the boss of the region
			// before them.
			if (mapSave.fasesMinLevel[index] > playerAtributes.level || mapSave.bossConclude[0] == 0)
			{
				trParents[1].GetChild(i).gameObject.SetActive(false);
				trDots.GetChild(index).gameObject.SetActive(false);
			}
			index++;
		}
		for (int i = 0; i < trParents[2].childCount; i++)
		{
			if (mapSave.fasesMinLevel[index] > playerAtributes.level || mapSave.bossConclude[1] == 0)
			{
				trParents[2].GetChild(i).gameObject.SetActive(false);
				trDots.GetChild(index).gameObject.SetActive(false);
			}
			index++;
		}
		for (int i = 0; i < trParents[3].childCount; i++)
		{
			if (mapSave.fasesMinLevel[index] > playerAtributes.level || mapSave.bossConclude[2] == 0)
			{
				trParents[3].GetChild(i).gameObject.SetActive(false);
				trDots.GetChild(index).gameObject.SetActive(false);
			}
			index++;
		}

		if (mapSave.bossConclude[0] == 0)
		{
			// A locked region gets a dark overlay with alpha 0.75, and an unlocked one is made
			// transparent.
			trParents[1].GetComponent<Image>().color = new Color(0, 0, 0, 0.75f);
		}
		else
		{
			trParents[1].GetComponent<Image>().color = new Color(0, 0, 0, 0);
		}
		if (mapSave.bossConclude[1] == 0)
		{
			trParents[2].GetComponent<Image>().color = new Color(0, 0, 0, 0.75f);
		}
		else
		{
			trParents[2].GetComponent<Image>().color = new Color(0, 0, 0, 0);
		}
		if (mapSave.bossConclude[2] == 0)
		{
			trParents[3].GetComponent<Image>().color = new Color(0, 0, 0, 0.75f);
		}
		else
		{
			trParents[3].GetComponent<Image>().color = new Color(0, 0, 0, 0);
		}

		SetMarcador(mapSave.curFase);		
	}
	private void SetIniTrPosition()
	{
		// Slides the map content so the region holding curFase is in view, and region 0 keeps its
		// current position; for example, with 8 phases in region 0 and 9 in region 1, phase 10
		// falls in region 1 and x becomes 520.
		int index = mapSave.curFase;
		if (index < trParents[0].childCount)
		{
			return;
		}
		if (index < trParents[0].childCount + trParents[1].childCount)
		{
			transform.GetChild(0).localPosition = new Vector2(520, transform.GetChild(0).localPosition.y);
		}
		else if (index < trParents[0].childCount + trParents[1].childCount + trParents[2].childCount)
		{
			transform.GetChild(0).localPosition = new Vector3(-520, transform.GetChild(0).localPosition.y);
		}
		else
		{
			transform.GetChild(0).localPosition = new Vector3(-1620, transform.GetChild(0).localPosition.y);
		}
	}
	private void UpdateMonsterList(int curFase)
	{
		mapSave.SetMonsters(curFase);

		MonsterStatus monsterTemp;
		// The panel has four slots, and slots beyond this phase's monster count are emptied so no
		// earlier phase's data stays visible.
		for (int i = 0; i < 4; i++)
		{
			if (i >= mapSave.IDMonsters.Length)
			{
				gosMonsters[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
				gosMonsters[i].GetComponentInChildren<Text>().text = string.Empty;
			}
			else
			{
				monsterTemp = allMonsters.allMonsters[mapSave.IDMonsters[i]];

				gosMonsters[i].transform.GetChild(0).GetComponent<Image>().enabled = true;
				gosMonsters[i].transform.GetChild(0).GetComponent<Image>().sprite = monsterTemp.sprite;

				// Damage is shown as a range from half to full, using integer division, so 7 shows
				// 3-7; attack speed at agility 20 shows 1.5 - 0.26 = 1.24.
				gosMonsters[i].GetComponentInChildren<Text>().text = monsterTemp.Name + "\n" + "EXP: " + monsterTemp.EXP + "\n" + "Life: " +
					monsterTemp.vitality * 15 * 2 + "\n" + "Damage: " + monsterTemp.damage / 2 + "-" +
					monsterTemp.damage + "\n" + "Atk Speed: " + (1.5f - monsterTemp.agility * 0.013f) + "\n" +
					"Loot: (1-" + monsterTemp.coins + ")" + "Coins";

				// A value of -1 marks no sword drop, and likewise no shield drop below.
				if (monsterTemp.dropID != -1)
					gosMonsters[i].GetComponentInChildren<Text>().text += ", " + allItems.allSwords[monsterTemp.dropID].Name;
				if (monsterTemp.dropIDShield != -1)
					gosMonsters[i].GetComponentInChildren<Text>().text += ", " + allItems.allShields[monsterTemp.dropIDShield].Name;
			}						
		}
	}

	public void SetMarcador(int curFase)
	{
		int index = curFase;

		// A phase above the player's level is ignored, and the marker, curFase and monster list
		// stay as they were.
		if (mapSave.fasesMinLevel[curFase] > playerAtributes.level)
		{
			return;
		}

		if (curFase < trParents[0].childCount)
		{
			trMarcadpr.position = trParents[0].GetChild(curFase).position;
		}
		else if (curFase < trParents[0].childCount + trParents[1].childCount)
		{
			// Subtracts the sizes of the earlier regions to get the child index inside this
			// region.
			index = curFase - trParents[0].childCount;

			trMarcadpr.position = trParents[1].GetChild(index).position;
		}
		else if (curFase < trParents[0].childCount + trParents[1].childCount + trParents[2].childCount)
		{
			index = curFase - trParents[0].childCount - trParents[1].childCount;

			trMarcadpr.position = trParents[2].GetChild(index).position;
		}
		else
		{
			index = curFase - trParents[0].childCount - trParents[1].childCount - trParents[2].childCount;

			trMarcadpr.position = trParents[3].GetChild(index).position;
		}	
		
		// curFase is stored only here, after the level check passes, so OnFight saves the last
		// accepted selection.
		mapSave.curFase = curFase;
		UpdateMonsterList(curFase);
	}
	public void OnFight()
	{
		mapSave.SaveFases();

		SceneManager.LoadScene(3);
	}
	public void OnBack()
	{
		SceneManager.LoadScene(1);
	}
}
