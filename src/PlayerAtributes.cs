/*
 * Keeps the player's persistent stats, equipment, inventory and task progress in one object that
 * survives scene loads and is reached through Instance. Awake keeps the first instance, destroys
 * later copies, then loads from PlayerPrefs. When no "Level" key exists it writes defaults and
 * saves at once. Other scripts change the public fields directly and call SaveAtributes to persist
 * them. Update runs two timers in seconds: the skill cooldown, which UseSkill consumes, and a
 * reward timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerAtributes : MonoBehaviour
{
    /// <summary>
    /// Set by the first Awake; duplicates never replace it.
    /// </summary>
    public static PlayerAtributes Instance;

    AllMonsters allMonsters;

    public int level;
    public long experience;
    public long curLife;
    public int strength;
    public int agility;
    public int vitality;
    public int defense;
    public int defenseChance;
    public int critcChance;
    public int critcMultiply;
    public int coins;
    public int crystals;
    public int qtdPot1;
    public int qtdPot2;
    public int qtdPot3;

    public int curSword;
    public int curShield;

    /// <summary>
    /// Per-slot level for each sword: 0 means not owned, and a shop purchase raises it by one.
    /// Shields use the same scheme.
    /// </summary>
    public int[] swords;
    public int[] shields;
    /// <summary>
    /// Kill count per monster index, capped at 100 by KillMonster.
    /// </summary>
    public int[] monsterTasks;

    public int tutorial;

    public float contadorSkill;
    public float contadorRewardAd;

    private void Awake()
    {
        // This lookup runs before the duplicate check, so every copy, including one about to be
        // destroyed, needs an object tagged "AllMonsters" in the scene.
        allMonsters = GameObject.FindGameObjectWithTag("AllMonsters").GetComponent<AllMonsters>();
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            Instance = this;
        }
        DontDestroyOnLoad(gameObject);
        LoadAtributes();
    }

    // Use this for initialization
    void Start ()
    {
        // Starting at the threshold makes the skill usable as soon as play begins.
        contadorSkill = 300;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // The counters stop once past their limits, so they come to rest slightly above them, e.g.
        // 300 plus the last frame's delta.
        if(contadorSkill <= 300)
        {
            contadorSkill += Time.deltaTime;
        }

        if (contadorRewardAd <= 600)
        {
            contadorRewardAd += Time.deltaTime;
        }
    }

    void LoadAtributes()
    {
        // Sizes are fixed at 16 swords and 12 shields; the monster count comes from AllMonsters at
        // load time.
        swords = new int[16];
        shields = new int[12];
        monsterTasks = new int[allMonsters.allMonsters.Length];
        if (!PlayerPrefs.HasKey("Level"))
        {
            level = 1;
            experience = 0;
            curLife = 10;
            strength = 1;
            vitality = 1;
            agility = 0;
            defense = 1;
            defenseChance = 0;
            critcChance = 0;
            critcMultiply = 0;
            coins = 50;
            crystals = 0;
            qtdPot1 = 0;
            qtdPot2 = 0;
            qtdPot3 = 0;
            curSword = 0;
            // Slot 0 of both swords and shields starts owned at level 1 and equipped.
            swords[0] = 1;
            for(int i = 1; i < 16; i++)
            {
                swords[i] = 0;
            }
            curShield = 0;
            shields[0] = 1;
            for (int i = 1; i < 12; i++)
            {
                shields[i] = 0;
            }
            for(int i = 0; i < allMonsters.allMonsters.Length; i++)
            {
                monsterTasks[i] = 0;
            }
            tutorial = 0;
            // Saves immediately so the next launch takes the load branch.
            SaveAtributes();
        }
        else
        {
            level = PlayerPrefs.GetInt("Level");
            // Experience and life are longs, which PlayerPrefs cannot store as ints, so they
            // round-trip as strings; a failed parse leaves 0.
            long.TryParse(PlayerPrefs.GetString("Experience"), out experience);
            long.TryParse(PlayerPrefs.GetString("CurLife"), out curLife);

            strength = PlayerPrefs.GetInt("Strength");
            vitality = PlayerPrefs.GetInt("Vitality");
            agility = PlayerPrefs.GetInt("Agility");
            defense = PlayerPrefs.GetInt("Defense");
            defenseChance = PlayerPrefs.GetInt("DefenseChance");
            critcChance = PlayerPrefs.GetInt("CritcChance");
            critcMultiply = PlayerPrefs.GetInt("CritcMultiply");
            coins = PlayerPrefs.GetInt("Coins");
            crystals = PlayerPrefs.GetInt("Crystals");
            qtdPot1 = PlayerPrefs.GetInt("QtdPot1");
            qtdPot2 = PlayerPrefs.GetInt("QtdPot2");
            qtdPot3 = PlayerPrefs.GetInt("QtdPot3");
            curSword = PlayerPrefs.GetInt("CurSword");
            for(int i = 0; i < 16; i++)
            {
                swords[i] = PlayerPrefs.GetInt("Sword" + i.ToString());
            }
            curShield = PlayerPrefs.GetInt("CurShield");
            for (int i = 0; i < 12; i++)
            {
                shields[i] = PlayerPrefs.GetInt("Shield" + i.ToString());
            }
            for (int i = 0; i < allMonsters.allMonsters.Length; i++)
            {
                // Missing keys read as 0, so any monster index without a saved task starts at
                // zero.
                monsterTasks[i] = PlayerPrefs.GetInt("MonsterTask" + i.ToString());
            }
            tutorial = PlayerPrefs.GetInt("Tutorial");
        }
    }

    public void SaveAtributes()
    {
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetString("Experience", experience.ToString());
        PlayerPrefs.SetString("CurLife", curLife.ToString());

        PlayerPrefs.SetInt("Strength", strength);
        PlayerPrefs.SetInt("Vitality", vitality);
        PlayerPrefs.SetInt("Agility", agility);
        PlayerPrefs.SetInt("Defense", defense);
        PlayerPrefs.SetInt("DefenseChance", defenseChance);
        PlayerPrefs.SetInt("CritcChance", critcChance);
        PlayerPrefs.SetInt("CritcMultiply", critcMultiply);
        PlayerPrefs.SetInt("Coins", coins);
        PlayerPrefs.SetInt("Crystals", crystals);
        PlayerPrefs.SetInt("QtdPot1", qtdPot1);
        PlayerPrefs.SetInt("QtdPot2", qtdPot2);
        PlayerPrefs.SetInt("QtdPot3", qtdPot3);
        PlayerPrefs.SetInt("CurSword", curSword);
        for (int i = 0; i < 16; i++)
        {
            PlayerPrefs.SetInt("Sword" + i.ToString(), swords[i]);
        }
        PlayerPrefs.SetInt("CurShield", curShield);
        for (int i = 0; i < 12; i++)
        {
            PlayerPrefs.SetInt("Shield" + i.ToString(), shields[i]);
        }
        for (int i = 0; i < allMonsters.allMonsters.Length; i++)
        {
            PlayerPrefs.SetInt("MonsterTask" + i.ToString(), monsterTasks[i]);
        }
        PlayerPrefs.SetInt("Tutorial", tutorial);
        // Writes to disk at once instead of waiting for the application to quit.
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Drops the equipped shield and falls back to slot 0. Losing slot 0 itself sets that slot to
    /// level 1; any other slot is reset to 0, not owned.
    /// </summary>
    public void LossShield()
    {
        if(curShield == 0)
        {
            shields[curShield] = 1;
        }
        else
        {
            shields[curShield] = 0;
        }
        curShield = 0;
    }

    /// <summary>
    /// Same rule as LossShield, applied to swords.
    /// </summary>
    public void LossSword()
    {
        if(curSword == 0)
        {
            swords[curSword] = 1;
        }
        else
        {
            swords[curSword] = 0;
        }
        curSword = 0;
    }

    /// <summary>
    /// Returns true and restarts the cooldown only when at least 300 seconds have built up;
    /// SkillScript calls this to trigger the skill.
    /// </summary>
    public bool UseSkill()
    {
        if(contadorSkill >= 300)
        {
            contadorSkill = 0;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts a kill toward monster id's task, stopping at 100; an id outside monsterTasks throws.
    /// </summary>
    public void KillMonster(int id)
    {
        if (monsterTasks[id] < 100)
        {
            monsterTasks[id]++;
        }
    }
}
