/*
 * Keeps map progress across scene loads: the current phase and three boss flags, loaded from
 * PlayerPrefs on Awake and written back by SaveFases. The phase index runs across all regions, and
 * bossFases holds per-region values from which each region's boss phase is worked out. BossDefeat
 * and IsBoss use the same test. SetMonsters fills IDMonsters with the pool of monster indices for
 * a phase, which Monster and MapMainScript read right after calling it.
 */
using UnityEngine;

public class MapSave : MonoBehaviour {

	/// <summary>
	/// Holds one flag per boss, set to 1 once that boss is defeated; MapMainScript unlocks the next
	/// region from it.
	/// </summary>
	public int[] bossConclude;
	public int[] bossFases;
	public int[] fasesMinLevel;
	public int[] IDMonsters;
	public string[] faseNames;
	public int curFase;
	/// <summary>
	/// Counts map visits for ad timing; SaveFases does not store it and LoadFases does not read it.
	/// </summary>
	public int qtdXFase;
	// Use this for initialization
	private void Awake()
	{
		DontDestroyOnLoad(gameObject);

		LoadFases();
	}

	public void LoadFases()
	{
		bossConclude = new int[3];

		// A missing CurFase key means no saved progress, so play starts at phase 0 with no bosses
		// beaten.
		if (!PlayerPrefs.HasKey("CurFase"))
		{
			curFase = 0;
			bossConclude[0] = 0;
			bossConclude[1] = 0;
			bossConclude[2] = 0;
		}
		else
		{
			curFase = PlayerPrefs.GetInt("CurFase");
			bossConclude[0] = PlayerPrefs.GetInt("BossI");
			bossConclude[1] = PlayerPrefs.GetInt("BossII");
			bossConclude[2] = PlayerPrefs.GetInt("BossIII");
		}
	}
	/// <summary>
	/// Phases below 8 are checked against the first boss, those below 17 against the second, and
	/// the rest against the third; for example, bossFases {7, 8, 9} puts the bosses at 7, 16 and
	/// 26. Only a matching phase sets its flag and moves curFase on, but the save runs either way.
	/// </summary>
	public void BossDefeat()
	{
		if(curFase < 8)
		{
			if (curFase == bossFases[0])
			{
				bossConclude[0] = 1;
				curFase++;
			}
		}
		else if (curFase < 17)
		{
			if (curFase == bossFases[1] + bossFases[0]+1)
			{
				bossConclude[1] = 1;
				curFase++;
			}
		}
		else if (curFase == bossFases[0] + bossFases[1] + bossFases[2]+2)
		{
			bossConclude[2] = 1;
			curFase++;
		}
		SaveFases();
	}
	/// <summary>
	/// Uses the same bands and boss positions as BossDefeat.
	/// </summary>
	public bool IsBoss()
	{
		if (curFase < 8)
		{
			if (curFase == bossFases[0])
			{
				return true;			
			}
		}
		else if (curFase < 17)
		{
			if (curFase == bossFases[1] + bossFases[0] + 1)
			{
				return true;
			}
		}
		else if (curFase == bossFases[0] + bossFases[1] + bossFases[2] + 2)
		{
			return true;
		}
		return false;
	}
	
	public void SaveFases()
	{
		PlayerPrefs.SetInt("CurFase", curFase);
		PlayerPrefs.SetInt("BossI", bossConclude[0]);
		PlayerPrefs.SetInt("BossII", bossConclude[1]);
		PlayerPrefs.SetInt("BossIII", bossConclude[2]);
		PlayerPrefs.Save();
	}
	public void SetMonsters(int curMap)
	{
		// Each case replaces IDMonsters with an array of 1 to 4 indices into
		// AllMonsters.allMonsters; a phase with no case leaves the previous array in place.
		switch (curMap)
		{		
			case 0:
				IDMonsters = new int[1];
				IDMonsters[0] = 0;
				break;
			case 1:
				IDMonsters = new int[3];
				IDMonsters[0] = 0;
				IDMonsters[1] = 1;
				IDMonsters[2] = 3;
				break;
			case 2:
				IDMonsters = new int[2];
				IDMonsters[0] = 2;
				IDMonsters[1] = 4;
				break;
			case 3:
				IDMonsters = new int[2];
				IDMonsters[0] = 4;
				IDMonsters[1] = 7;
				break;
			case 4:
				IDMonsters = new int[2];
				IDMonsters[0] = 5;
				IDMonsters[1] = 6;
				break;
			case 5:
				IDMonsters = new int[1];
				IDMonsters[0] = 8;
				break;
			case 6:
				IDMonsters = new int[1];
				IDMonsters[0] = 9;
				break;
			case 7:
				IDMonsters = new int[1];
				IDMonsters[0] = 33;
				break;
			case 8:
				IDMonsters = new int[1];
				IDMonsters[0] = 10;
				break;
			case 9:
				IDMonsters = new int[4];
				IDMonsters[0] = 11;
				IDMonsters[1] = 12;
				IDMonsters[2] = 13;
				IDMonsters[3] = 14;
				break;
			case 10:
				IDMonsters = new int[1];
				IDMonsters[0] = 16;
				break;
			case 11:
				IDMonsters = new int[2];
				IDMonsters[0] = 19;
				IDMonsters[1] = 20;
				break;
			case 12:
				IDMonsters = new int[2];
				IDMonsters[0] = 21;
				IDMonsters[1] = 25;
				break;
			case 13:
				IDMonsters = new int[1];
				IDMonsters[0] = 15;
				break;
			case 14:
				IDMonsters = new int[2];
				IDMonsters[0] = 17;
				IDMonsters[1] = 18;
				break;
			case 15:
				IDMonsters = new int[4];
				IDMonsters[0] = 17;
				IDMonsters[1] = 18;
				IDMonsters[2] = 22;
				IDMonsters[3] = 24;
				break;
			case 16:
				IDMonsters = new int[1];
				IDMonsters[0] = 43;
				break;
			case 17:
				IDMonsters = new int[1];
				IDMonsters[0] = 23;
				break;
			case 18:
				IDMonsters = new int[1];
				IDMonsters[0] = 26;
				break;
			case 19:
				IDMonsters = new int[2];
				IDMonsters[0] = 26;
				IDMonsters[1] = 28;
				break;
			case 20:
				IDMonsters = new int[1];
				IDMonsters[0] = 27;
				break;
			case 21:
				IDMonsters = new int[1];
				IDMonsters[0] = 29;
				break;
			case 22:
				IDMonsters = new int[2];
				IDMonsters[0] = 29;
				IDMonsters[1] = 31;
				break;
			case 23:
				IDMonsters = new int[2];
				IDMonsters[0] = 35;
				IDMonsters[1] = 36;
				break;
			case 24:
				IDMonsters = new int[1];
				IDMonsters[0] = 30;
				break;
			case 25:
				IDMonsters = new int[2];
				IDMonsters[0] = 30;
				IDMonsters[1] = 37;
				break;
			case 26:
				IDMonsters = new int[1];
				IDMonsters[0] = 44;
				break;
			case 27:
				IDMonsters = new int[1];
				IDMonsters[0] = 38;
				break;
			case 28:
				IDMonsters = new int[2];
				IDMonsters[0] = 38;
				IDMonsters[1] = 39;
				break;
			case 29:
				IDMonsters = new int[2];
				IDMonsters[0] = 40;
				IDMonsters[1] = 41;
				break;
			case 30:
				IDMonsters = new int[3];
				IDMonsters[0] = 40;
				IDMonsters[1] = 41;
				IDMonsters[2] = 42;
				break;
			case 31:
				IDMonsters = new int[1];
				IDMonsters[0] = 45;
				break;
			default:
				break;
		}
	}
}
