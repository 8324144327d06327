/*
 * Runs a battle scene. Taps become player hits, MonsterHit applies incoming damage, and a kill
 * grants coins, experience and possible drops before the next monster, a boss exit or a tutorial
 * exit. Pause and UnPauseGame switch both characters through character.UsePause, and TapHit
 * ignores taps while onPause is set. onLevelUp blocks UnPauseGame until OnLevelUpUnPause clears
 * it. Leave saves PlayerAtributes before loading a scene by build index.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControll : MonoBehaviour {
	/// <summary>
	/// Used by index: 0 for a critical hit, 1 for a normal hit on either side, 2 for a kill and 3
	/// when defense reduces damage, so at least four entries are needed.
	/// </summary>
	public GameObject[] goAtkEffects;

	public GameObject prefDmgAnimPlayer;
	public GameObject prefDmgAnimMonster;
	public GameObject prefHealPlayer;
	public GameObject goDarkScreen;
	public GameObject goTUTORIALSeta;
	public GameObject goTUTORIALTapHere;
	public Image imageTUTORIALTap;


	public GameObject goAd;
	public GameObject goPauseImg;

	public GameObject goDead;

	public Transform trEffectOnMonster;
	public Transform trEffectInPlayer;

	public SkillScript skillScript;

	public Text textTitleFase;
	public Text textCoins;
	public Text textCrystal;

    public LevelUpScript levelUpScript;
	public GetNewItem getNewItem;
	public GetNewItem getNewItemShield;
	public Text[] textPotions;

	Player player;
	Monster monster;

	MapSave mapSave;
	AnimAtk animAtkPlayer;
	AnimAtk animAtkMonster;

	BarScript barScriptEnemy;
	BarScript barScriptPlayer;

	AllItems allItems;
	PlayerAtributes playerAtributes;

	bool onPause;
	bool onLevelUp;

	int contador;
    /// <summary>
    /// Seconds since the scene started; counting stops just past 15, and MonsterInvoke only offers
    /// the reward ad from 14 on.
    /// </summary>
    float timer;
	/// <summary>
	/// Reset to zero when a popup opens; Update hides goPauseImg once it reaches 0.9 seconds.
	/// </summary>
	float contadorCanClick;
	void Awake() {
		player = GetComponentInChildren<Player>();
		monster = GetComponentInChildren<Monster>();
		mapSave = GameObject.FindGameObjectWithTag("MapSave").GetComponent<MapSave>();
		barScriptEnemy = GameObject.FindGameObjectWithTag("Monster").GetComponentInChildren<BarScript>();
		barScriptPlayer = GameObject.FindGameObjectWithTag("Player").GetComponentInChildren<BarScript>();
		allItems = GameObject.FindGameObjectWithTag("AllSwords").GetComponent<AllItems>();
		playerAtributes = PlayerAtributes.Instance;
		
		animAtkPlayer = player.GetComponentInChildren<AnimAtk>();
		animAtkMonster = monster.GetComponentInChildren<AnimAtk>();
	}

	void Start() {
		// timer is still zero here, so the first monster of a scene never brings up the ad popup.
		MonsterInvoke();
		textTitleFase.text = mapSave.faseNames[mapSave.curFase];
		textCoins.text = "$" + playerAtributes.coins;
		textPotions[0].text ="x" + playerAtributes.qtdPot1.ToString();
		textPotions[1].text ="x" + playerAtributes.qtdPot2.ToString();
		textPotions[2].text ="x" + playerAtributes.qtdPot3.ToString();
		onPause = false;
		player.character.UsePause(false);
		monster.character.UsePause(false);
		UpdateCoinCrlstalText();
		SetOnTutorial();
	}

	/// <summary>
	/// Stage 1 shows the arrow and stays paused until potion 0 moves it to stage 2. Stage 2 shows
	/// the tap prompt and runs, and a kill then leaves to scene 1. Any other stage hides the
	/// prompts and makes the tap image transparent.
	/// </summary>
	void SetOnTutorial() {
		if(playerAtributes.tutorial == 1) {
			goTUTORIALSeta.SetActive(true);
			goTUTORIALTapHere.SetActive(false);
			imageTUTORIALTap.enabled = false;
			goDarkScreen.SetActive(true);
			Pause();
		} else if(playerAtributes.tutorial == 2) {
			goTUTORIALSeta.SetActive(false);
			goTUTORIALTapHere.SetActive(true);
			imageTUTORIALTap.enabled = true;
			imageTUTORIALTap.color = new Color(.0f, .0f,.0f,1.0f);
			goDarkScreen.SetActive(true);
			UnPauseGame();
		} else {
			goTUTORIALSeta.SetActive(false);
			goTUTORIALTapHere.SetActive(false);
			imageTUTORIALTap.enabled = true;
			imageTUTORIALTap.color = new Color(.0f, .0f,.0f,0.0f);
		}
	}

	void Update() {
		if(timer <= 15f) {
			timer += Time.deltaTime;
		}

		if(contadorCanClick <= 1f) {
			contadorCanClick += Time.deltaTime;
			if(contadorCanClick >= 0.9f) {
				goPauseImg.SetActive(false);
			}
		}
	}

	void MonsterInvoke() {
		monster.InvokeMonster(mapSave.curFase);
		// Both must hold: 14 seconds in this scene and contadorRewardAd at 600 or more. The
		// counter is reset, so it has to reach 600 again before the next offer.
		if(timer >= 14f && playerAtributes.contadorRewardAd >= 600f) {
			Pause();
			playerAtributes.contadorRewardAd = 0f;
			goAd.SetActive(true);
			// Child 3 on and child 4 off is the state that GetCrystal switches after a finished
			// ad.
			goAd.transform.GetChild(0).GetChild(3).gameObject.SetActive(true);
			goAd.transform.GetChild(0).GetChild(4).gameObject.SetActive(false);
			contadorCanClick = 0f;
			goPauseImg.SetActive(true);
		}
	}

	/// <summary>
	/// A coin flip picks the sword drop; otherwise the shield is tried, which also happens when the
	/// flip picked the sword but dropID is -1. rnd is a percentage compared with dropRate, halved
	/// once per level already owned, so rate 10 at owned level 2 needs rnd of 2.5 or less. Returns
	/// true when a popup opened.
	/// </summary>
	bool MonsterDropUpdate() {
		float rnd = Random.Range(0f, 100f);
		float dropRate;
		if (Random.Range(0, 2) == 0 && monster.curMonsterStatus.dropID != -1) {
			dropRate = allItems.allSwords[monster.curMonsterStatus.dropID].dropRate;
			if(playerAtributes.swords[monster.curMonsterStatus.dropID] == 0) {
				if(rnd <= dropRate) {
					PauseNewItem();
					return true;
				}
			} else if(rnd <= (dropRate * (1f / Mathf.Pow(2, playerAtributes.swords[monster.curMonsterStatus.dropID])))) {
				PauseNewItem();
				return true;
			}
		} else if(monster.curMonsterStatus.dropIDShield != -1){
			dropRate = allItems.allShields[monster.curMonsterStatus.dropIDShield].dropRate;
			if(playerAtributes.shields[monster.curMonsterStatus.dropIDShield] == 0) {
				if(rnd <= dropRate) {
					PauseNewItemShield();
					return true;
				}
			} else if(rnd <= (dropRate * (1f / Mathf.Pow(2, playerAtributes.shields[monster.curMonsterStatus.dropIDShield])))) {
				PauseNewItemShield();
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// GetNewItem.Item raises the owned level before the battle pauses; PauseNewItem does the same
	/// for swords.
	/// </summary>
	void PauseNewItemShield() {
		contadorCanClick = 0f;
		goPauseImg.SetActive(true);
		getNewItemShield.gameObject.SetActive(true);
		getNewItemShield.Item(monster.curMonsterStatus.dropIDShield, false);
		Pause();
	}

	void PauseNewItem() {
		contadorCanClick = 0f;
		goPauseImg.SetActive(true);
		getNewItem.gameObject.SetActive(true);
		getNewItem.Item(monster.curMonsterStatus.dropID, true);
		Pause();
	}

	void Pause() {
		onPause = true;
		monster.character.UsePause(true);	
		player.character.UsePause(true);
	}
	
	void UpdateCoinCrlstalText() {
		textCoins.text = playerAtributes.coins.ToString();
		textCrystal.text = playerAtributes.crystals.ToString();
	}

    /// <summary>
    /// onLevelUp is set first so UnPauseGame is ignored until OnLevelUpUnPause. Strength, vitality
    /// and critcMultiply grow without limit, while the other four stop at 100.
    /// </summary>
    public void OnLevelUpPause() {
		onLevelUp = true;
		Pause();
		levelUpScript.gameObject.SetActive(true);
		playerAtributes.strength++;
		playerAtributes.vitality++;
		if(playerAtributes.agility < 100) {
			playerAtributes.agility++;
		}
		if(playerAtributes.defense < 100) {
			playerAtributes.defense++;
		}
		if(playerAtributes.defenseChance < 100) {
			playerAtributes.defenseChance++;
		}
		if(playerAtributes.critcChance < 100) {
			playerAtributes.critcChance++;
		}
		
		playerAtributes.critcMultiply++;

        levelUpScript.OnLevelUp(3);
    }

    /// <summary>
    /// Resumes only when neither item popup is still open; otherwise the battle stays paused.
    /// </summary>
    public void OnLevelUpUnPause() {
        onLevelUp = false;
		player.InitExpBar();
		if(getNewItem.gameObject.activeSelf == false && getNewItemShield.gameObject.activeSelf == false){
			
			UnPauseGame();
		}
    }

	/// <summary>
	/// Weapon damage is recomputed before play resumes. On a boss stage, resuming counts as the
	/// boss defeat and leaves to scene 2, which is how a boss kill that opened a popup finishes.
	/// </summary>
	public void UnPauseGame() {
		if(onLevelUp == true) {
			return;
		}
		onPause = false;
		player.UpdateWeaponDamage();
		player.character.UsePause(false);
		monster.character.UsePause(false);
		if(mapSave.IsBoss()) {
			mapSave.BossDefeat();
			Leave(2);
		}
	}
	
	/// <summary>
	/// Experience is reset and the life bar is rebuilt from level*2. There is a 30 in 100 chance to
	/// lose the sword and a 20 in 100 chance to lose the shield, each adding a line to the death
	/// text. Coins drop to 75% truncated, so 101 becomes 75.
	/// </summary>
	void PlayerDead() {
		contadorCanClick = 0f;
		player.ResetExpLevel();
		player.character.InitLifeBar(playerAtributes.level*2);
		playerAtributes.curLife = barScriptPlayer.life.curLife;
		goDead.transform.GetChild(0).GetComponent<Text>().text = "PENALITY:\n-YOU LOSE YOUR EXP PROGRESS\n-YOU LOSE 25% OF TOTAL COINS\n";
		if(Random.Range(0, 100) < 30) {
			playerAtributes.LossSword();
			goDead.transform.GetChild(0).GetComponent<Text>().text += "-YOU LOSE YOUR CURRENT WEAPON\n";
		}
		if(Random.Range(0, 100) < 20) {
			playerAtributes.LossShield();
			goDead.transform.GetChild(0).GetComponent<Text>().text += "-YOU LOSE YOUR CURRENT SHIELD\n";
		}
		playerAtributes.coins = (int)(playerAtributes.coins * 0.75f);
		goDead.SetActive(true);
	}

	/// <summary>
	/// Damage is zero while UseDef returns true or before tutorial stage 3. Otherwise percent
	/// defense applies first and the shield value is subtracted next, each clamped at zero: 50 with
	/// GetDefense 0.2 gives 40, and shield 5 leaves 35.
	/// </summary>
	public void MonsterHit(int damage) {
		if(skillScript.UseDef() || playerAtributes.tutorial < 3) {
			damage = 0;
		} else {
			float fDefense = player.GetDefense();
			if(fDefense != 0) {
				damage = (int)(damage * (1f - fDefense));
				if(damage < 0) {damage = 0;}
				Instantiate(goAtkEffects[3], trEffectInPlayer);
			}
			if(damage != 0) {
				damage -= player.GetShieldDefense();
				if(damage < 0) {damage = 0;}
			}
		}
		
		animAtkMonster.PlayAnim();
		Instantiate(prefDmgAnimPlayer, player.transform).GetComponent<DamageScript>().SetText(damage, false);
		Instantiate(goAtkEffects[1], trEffectInPlayer);
        // Pausing before the penalties stops further taps from landing.
        if (barScriptPlayer.TakeDamage(damage))
        {
			Pause();
			PlayerDead();
		}
	}

	/// <summary>
	/// Integer Random.Range excludes its maximum, so weapon damage 10 gives 5 to 9. Damage 1 gives
	/// 0, which PlayerHit raises to 1.
	/// </summary>
	public void TapHit() {
		int damage = player.GetWeaponDamage();
		if(!onPause)
			PlayerHit(Random.Range(damage/2, damage));
	}

	public void PlayerHit(int damage) {
		if(damage < 1) {
			damage = 1;
		}
		// Each strength point adds 1%, so 20 damage with strength 50 becomes 30.
		damage = (int)(damage * (1+(playerAtributes.strength*0.01f)));

		int criticalDamage = player.GetCritcDamage(damage);
        if (criticalDamage != damage) {
			Instantiate(goAtkEffects[0], trEffectOnMonster);
			damage = criticalDamage;
			Instantiate(prefDmgAnimMonster, monster.transform).GetComponent<DamageScript>().SetText(damage, true);
		}
		else {
			Instantiate(goAtkEffects[1], trEffectOnMonster);
			Instantiate(prefDmgAnimMonster, monster.transform).GetComponent<DamageScript>().SetText(damage, false);
		}
		animAtkPlayer.PlayAnim();
		
        if (barScriptEnemy.TakeDamage(damage))
        {
			// The maximum is excluded, so the drop runs from 1 to coins minus one.
			int iDropCoins = Random.Range(1, monster.curMonsterStatus.coins);

			playerAtributes.KillMonster(monster.curMonsterStatus.ID);
			playerAtributes.coins += iDropCoins;

			Instantiate(goAtkEffects[2], trEffectOnMonster);
			
			UpdateCoinCrlstalText();

			// normal stays true only when GainExp returns false and no drop popup opened;
			// otherwise a boss exit is left to UnPauseGame.
			bool normal = true;
			if (player.GainExp(monster.curMonsterStatus.EXP*2))
            {
				normal = false;
			}
			if(MonsterDropUpdate()) {
				normal = false;
			}
			if(playerAtributes.tutorial == 2) {
				Leave(1);
			} else if(mapSave.IsBoss() && normal)
            {
				mapSave.BossDefeat();
				Leave(2);
			} else
            {
				MonsterInvoke();
			}
		}
	}

	/// <summary>
	/// Types 0, 1 and 2 heal 150, 500 and 1500 and need stock above zero; any other type does
	/// nothing. The potion is spent whatever Heal returns, and potion 0 also moves tutorial stage 1
	/// to 2.
	/// </summary>
	public void UsePotion(int type) {
		switch (type)
        {
			case 0:
				if(playerAtributes.qtdPot1 > 0) {
					barScriptPlayer.Heal(150);
					playerAtributes.qtdPot1--;
					textPotions[0].text ="x" + playerAtributes.qtdPot1.ToString();
					Instantiate(prefHealPlayer, player.transform).GetComponent<DamageScript>().SetText(150, false);
					if(playerAtributes.tutorial == 1) {
						playerAtributes.tutorial = 2;
						SetOnTutorial();
					}
				}
				break;
			case 1:
				if(playerAtributes.qtdPot2 > 0) {
					barScriptPlayer.Heal(500);
					playerAtributes.qtdPot2--;
					textPotions[1].text ="x" + playerAtributes.qtdPot2.ToString();
					Instantiate(prefHealPlayer, player.transform).GetComponent<DamageScript>().SetText(500, false);
				}
				break;
			case 2:
				if(playerAtributes.qtdPot3 > 0) {
					barScriptPlayer.Heal(1500);
					playerAtributes.qtdPot3--;
					textPotions[2].text ="x" + playerAtributes.qtdPot3.ToString();
					Instantiate(prefHealPlayer, player.transform).GetComponent<DamageScript>().SetText(1500, false);
				}
				break;
		}
	}

	public void ShowRewardAd() {
		AdManager.Instance.ShowRewardedAd();
	}

	/// <summary>
	/// On success this adds one crystal, hides children 1 to 3 of goAd's first child and shows
	/// child 4; otherwise it hides only child 2.
	/// </summary>
	public void GetCrystal(bool result) {
		if(result) {
			playerAtributes.crystals += 1;
			for (int i = 1; i < 4; i++) {
                goAd.transform.GetChild(0).GetChild(i).gameObject.SetActive(false);
            }
            goAd.transform.GetChild(0).GetChild(4).gameObject.SetActive(true);
			UpdateCoinCrlstalText();
		} else {
			goAd.transform.GetChild(0).GetChild(2).gameObject.SetActive(false);
		}
	}

	public void Leave(int scene) {
		// Current life is copied in so that it is part of the save.
		playerAtributes.curLife = barScriptPlayer.life.curLife;
		playerAtributes.SaveAtributes();
		SceneManager.LoadScene(scene);
	}
}
