// The scenes of the build, as the game's scene files would make them (see ../shared/SCENES.md): each builder
// creates the objects with the scripts' real classes, sets their tags, children and inspector values, and
// gives each button what its Unity button calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside SceneManager.LoadPending while its loading flag is set, so nothing made
/// here is woken until the builder returns; every field set below is in place before any Awake
/// runs.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// These build indexes are what LoadScene takes, and Prompt picks the scene's printed name from
	/// its eight-name list by the same index, so the order here must match that list.
	/// </summary>
	public static void Register()
	{
		SceneManager.Register(0, Logo);
		SceneManager.Register(1, Menu);
		SceneManager.Register(2, Map);
		SceneManager.Register(3, Fight);
		SceneManager.Register(4, Inventory);
		SceneManager.Register(5, Shop);
		SceneManager.Register(6, Info);
		SceneManager.Register(7, Tasks);
	}

	/// <summary>
	/// A new object starts as a root of the loaded scene and SetParent moves it under parent. The
	/// tag is set in the initializer and SetActive comes last; since builders run while loading,
	/// SetActive(false) only marks the object and wakes nothing.
	/// </summary>
	static GameObject Go(string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		var g = new GameObject(name) { tag = tag };
		if (parent != null)
		{
			g.transform.SetParent(parent);
		}
		g.SetActive(active);
		return g;
	}

	/// <summary>
	/// A Text left empty is skipped by Prompt.Screen until a script fills it.
	/// </summary>
	static Text Txt(Transform parent, string name, string text = "", bool active = true)
	{
		Text t = Go(name, parent, active).AddComponent<Text>();
		t.text = text;
		return t;
	}

	/// <summary>
	/// The sprite stays null unless one is given, so Screen does not print this Image until a
	/// script sets one.
	/// </summary>
	static Image Img(Transform parent, string name, Sprite sprite = null)
	{
		Image i = Go(name, parent).AddComponent<Image>();
		i.sprite = sprite;
		return i;
	}

	/// <summary>
	/// The label is both the object's name and what is typed at the prompt. Among several pressable
	/// buttons with one label, Prompt presses the first in ActiveObjects order. The wrapper ignores
	/// the PromptButton argument.
	/// </summary>
	static GameObject Btn(Transform parent, string label, Action onClick)
	{
		GameObject g = Go(label, parent);
		PromptButton b = g.AddComponent<PromptButton>();
		b.label = _ => label;
		b.onClick = _ => onClick();
		return g;
	}

	// A prefab lives outside every scene and is only cloned.
	static GameObject Prefab(GameObject g)
	{
		// Leaving SceneManager.roots keeps this object and its children out of the post-load wake,
		// out of Start and Update, and out of Screen, so its scripts run only in the copies that
		// Instantiate makes.
		SceneManager.Prefab(g);
		return g;
	}

	static string[][] Csv(string file)
	{
		// Each line is split on every comma with no quoting, so a field can't hold a comma. Blank
		// lines are dropped. Files come from the Data folder beside the program, not from the
		// working directory that PlayerPrefs uses.
		return File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Data", file)).Where(l => l != "").Select(l => l.Split(',')).ToArray();
	}

	// One asset a row, the header naming the fields; its art is a blank sprite named after the row.
	static T[] Assets<T>(string file) where T : ScriptableObject, new()
	{
		// Row 0 is the header. A header cell that names no public field of T makes GetField return
		// null and SetValue throw, and so does a cell that can't convert to the field's type. A
		// row shorter than the header leaves the remaining fields at their defaults; a longer row
		// reads past the header and throws.
		string[][] rows = Csv(file);
		return rows.Skip(1).Select(row =>
		{
			var asset = new T();
			for (int i = 0; i < row.Length; i++)
			{
				var field = typeof(T).GetField(rows[0][i]);
				field.SetValue(asset, Convert.ChangeType(row[i], field.FieldType, CultureInfo.InvariantCulture));
			}
			// T needs a public sprite field and a string field Name. The sprite is made after the
			// loop so it takes the parsed Name: a row whose Name cell is Iron gives a sprite named
			// Iron, printed as [Iron] wherever an Image shows it.
			typeof(T).GetField("sprite").SetValue(asset, new Sprite { name = (string)typeof(T).GetField("Name").GetValue(asset) });
			return asset;
		}).ToArray();
	}

	static void Logo()
	{
		// Later scenes find these objects by tag; note that the AllItems object carries the tag
		// AllSwords. They outlive the next load only if their root is marked kept by
		// DontDestroyOnLoad, since LoadPending drops every root that is not kept.
		AllItems allItems = Go("AllItems", tag: "AllSwords").AddComponent<AllItems>();
		allItems.allSwords = Assets<SwordStatus>("Swords.csv");
		allItems.allShields = Assets<ShieldStatus>("Shields.csv");
		Go("AllMonsters", tag: "AllMonsters").AddComponent<AllMonsters>().allMonsters = Assets<MonsterStatus>("Monsters.csv");
		GameObject map = Go("MapSave", tag: "MapSave");
		MapSave mapSave = map.AddComponent<MapSave>();
		// After its header, each row of Phases.csv gives a phase name in column 0 and a minimum
		// level in column 1; int.Parse throws on a level that is not a whole number.
		string[][] phases = Csv("Phases.csv").Skip(1).ToArray();
		mapSave.bossFases = new[] { 7, 8, 9 };
		mapSave.faseNames = phases.Select(p => p[0]).ToArray();
		mapSave.fasesMinLevel = phases.Select(p => int.Parse(p[1])).ToArray();
		// Both sit on the MapSave object, so they stay or go with it across loads.
		map.AddComponent<AdManager>();
		map.AddComponent<IAPManager>();
		Go("PlayerAtributes", tag: "PlayerAtributes").AddComponent<PlayerAtributes>();
		Go("Leaderboard", tag: "Leaderboard").AddComponent<LeaderboardScript>();
		LogoScript logo = Go("Logo").AddComponent<LogoScript>();
		Btn(logo.transform, "GoMain", logo.GoMain);
	}

	static void Menu()
	{
		StartScript s = Go("Menu").AddComponent<StartScript>();
		Transform t = s.transform;
		s.textAtributes = Txt(t, "Atributes");
		s.textCoins = Txt(t, "Coins");
		s.textCrystals = Txt(t, "Crystals");
		s.textQtdPot1 = Txt(t, "Potion1");
		s.textQtdPot2 = Txt(t, "Potion2");
		s.textQtdPot3 = Txt(t, "Potion3");
		s.imgSword = Img(t, "Sword");
		s.imgShield = Img(t, "Shield");
		s.goOnTutorial = Go("Tutorial", t);
		// All three hints are active children of Tutorial, so while Tutorial is shown Screen
		// prints each as a Hint line unless a script hides or clears it.
		Txt(s.goOnTutorial.transform, "Hint", "TUTORIAL: open the Shop and buy 10 small potions");
		Txt(s.goOnTutorial.transform, "Hint", "TUTORIAL: press Play, choose a phase and Fight");
		Txt(s.goOnTutorial.transform, "Hint", "TUTORIAL: open the Inventory and buy a sword");
		s.textTasks = Txt(Go("TaskBadge", t).transform, "TasksReady");
		Btn(t, "Play", s.Play);
		Btn(t, "Inventory", s.Inventory);
		Btn(t, "Shop", s.Shop);
		Btn(t, "Info", s.Info);
		Btn(t, "Task", s.Task);
		Btn(t, "ShowLeaderboard", s.ShowLeaderboard);
	}

	static void Map()
	{
		MapMainScript m = Go("Map").AddComponent<MapMainScript>();
		Transform map = Go("MapImage", m.transform).transform;
		map.localPosition = new Vector3(1620, 0);
		for (int i = 0; i < 5; i++)
		{
			Go("Background", map);
		}
		Transform dots = Go("Dots", map).transform;
		int[] points = { 8, 9, 10, 5 };
		int phase = 0;
		// The four regions hold 8, 9, 10 and 5 phase buttons, 32 in all, numbered on across
		// regions: Phase 0 to 7, 8 to 16, 17 to 26 and 27 to 31. Each button also adds a Dot under
		// Dots, in the same order.
		for (int r = 0; r < 4; r++)
		{
			Image region = Img(map, "Region" + (r + 1));
			// Positions add up through parents: Phase 9 (second region, k 1) lies at x 1620 + 1000
			// + 100 = 2720 from the Map root.
			region.transform.localPosition = new Vector3(1000 * r, 0);
			for (int k = 0; k < points[r]; k++, phase++)
			{
				// p copies phase on each pass. phase is declared outside the loop, so a lambda
				// that captured it directly would see its final value, and every button would call
				// SetMarcador(32).
				int p = phase;
				Go("Dot", dots);
				Btn(region.transform, "Phase " + p, () => m.SetMarcador(p)).transform.localPosition = new Vector3(100 * k, 0);
			}
		}
		m.trMarcadpr = Go("Marker", m.transform).transform;
		// Tutorial starts hidden, so its hint is neither printed nor woken until a script
		// activates it.
		m.goOnTutorial = Go("Tutorial", m.transform, false);
		Txt(m.goOnTutorial.transform, "Hint", "TUTORIAL: choose Forest 1 (Phase 0) and press Fight");
		// Each of the four Monster entries has MonsterPicture as child 0 and MonsterInfo as child
		// 1.
		m.gosMonsters = Enumerable.Range(0, 4).Select(i =>
		{
			GameObject entry = Go("Monster", m.transform);
			Img(entry.transform, "MonsterPicture");
			Txt(entry.transform, "MonsterInfo");
			return entry;
		}).ToArray();
		Btn(m.transform, "Fight", m.OnFight);
		Btn(m.transform, "Back", m.OnBack);
	}

	// A life or experience bar: child 0 the fill Image, then its Text.
	static BarScript Bar(Transform parent, string name)
	{
		BarScript bar = Go(name, parent).AddComponent<BarScript>();
		Img(bar.transform, "Fill");
		Txt(bar.transform, name);
		return bar;
	}

	static LevelUpScript LevelUpPanel(Transform parent, GameControll gameControll, bool isGame)
	{
		// Fight, Shop and Tasks each build this panel; gameControll is null outside Fight, and
		// isGame is passed to CloseAba. The panel starts hidden, and once shown its PromptPanel
		// limits the prompt to its own buttons.
		LevelUpScript l = Go("LevelUp", parent, false).AddComponent<LevelUpScript>();
		l.gameObject.AddComponent<PromptPanel>();
		l.gameControll = gameControll;
		l.textTitle = Txt(l.transform, "Points");
		l.textAtributes = Txt(l.transform, "Atributes");
		// Seven pairs are labelled + 0 to + 6 and - 0 to - 6. Only + 2 to + 5 go into btns, in
		// that order, so btns[0] is + 2.
		var plus = new GameObject[7];
		for (int i = 0; i < 7; i++)
		{
			int type = i;
			plus[i] = Btn(l.transform, "+ " + i, () => l.Add(type));
			Btn(l.transform, "- " + i, () => l.DisAdd(type));
		}
		l.btns = new[] { plus[2], plus[3], plus[4], plus[5] };
		// Exit hides the panel itself after CloseAba returns, whatever CloseAba does.
		l.btnExit = Btn(l.transform, "Exit", () =>
		{
			l.CloseAba(isGame);
			l.gameObject.SetActive(false);
		});
		return l;
	}

	static GetNewItem ItemPanel(Transform parent, string name, GameControll gc)
	{
		// Fight makes this twice, as NewSword and NewShield, and both have an OK button. Prompt
		// offers only the buttons of the last-made shown panel, so a typed OK never reaches a
		// hidden or covered one. OK hides the panel before unpausing.
		GetNewItem item = Go(name, parent, false).AddComponent<GetNewItem>();
		item.gameObject.AddComponent<PromptPanel>();
		item.img = Img(item.transform, name + "Picture");
		item.textCurItem = Txt(item.transform, name);
		Btn(item.transform, "OK", () =>
		{
			item.gameObject.SetActive(false);
			gc.UnPauseGame();
		});
		return item;
	}

	static GameObject DamagePrefab(string name)
	{
		// Prefab runs before the Text and DamageScript are added, so they belong to a template
		// that is never woken or updated. Instantiate copies vel and timeDestroy into each copy by
		// reflection.
		GameObject g = Prefab(Go(name));
		g.AddComponent<Text>();
		DamageScript d = g.AddComponent<DamageScript>();
		d.vel = 60;
		d.timeDestroy = 0.8f;
		return g;
	}

	static void Fight()
	{
		// Shop also tags its root GameController; as each load drops the unkept roots, only the
		// loaded scene's one is found.
		GameControll gc = Go("Fight", tag: "GameController").AddComponent<GameControll>();
		Transform t = gc.transform;
		gc.textTitleFase = Txt(t, "Phase");
		gc.textCoins = Txt(t, "Coins");
		gc.textCrystal = Txt(t, "Crystals");
		// The Image added to Tap is the one PromptButton.Pressable checks, so while a script
		// disables it the Tap button can't be pressed. The Swords and Shields tabs in Inventory
		// work the same way.
		gc.imageTUTORIALTap = Btn(t, "Tap", gc.TapHit).AddComponent<Image>();

		GameObject playerGo = Go("Player", t, tag: "Player");
		playerGo.AddComponent<Character>().gameControll = gc;
		Player player = playerGo.AddComponent<Player>();
		AnimAtk anim = playerGo.AddComponent<AnimAtk>();
		anim.animVel = 20;
		anim.xDistance = 40;
		Img(Go("Hand", Go("Body", playerGo.transform).transform).transform, "PlayerSword");
		Bar(playerGo.transform, "Life");
		player.imgShield = Img(playerGo.transform, "PlayerShield");
		player.gameControll = gc;
		gc.trEffectInPlayer = Go("Effects", playerGo.transform).transform;
		player.txtLevel = Txt(t, "PlayerLevel");
		player.barScriptExperience = Bar(t, "Experience");

		GameObject monsterGo = Go("Monster", t, tag: "Monster");
		monsterGo.AddComponent<Character>().gameControll = gc;
		Monster monster = monsterGo.AddComponent<Monster>();
		anim = monsterGo.AddComponent<AnimAtk>();
		anim.animVel = 20;
		anim.xDistance = -40;
		Txt(monsterGo.transform, "MonsterName");
		Bar(monsterGo.transform, "MonsterLife");
		monster.image = Img(monsterGo.transform, "MonsterPicture");
		gc.trEffectOnMonster = Go("Effects", monsterGo.transform).transform;

		gc.prefDmgAnimPlayer = DamagePrefab("DamageOnPlayer");
		gc.prefDmgAnimMonster = DamagePrefab("DamageOnMonster");
		gc.prefHealPlayer = DamagePrefab("Heal");
		// The four templates, AtkEffect0 to AtkEffect3, have no components, so their copies print
		// nothing in Screen.
		gc.goAtkEffects = Enumerable.Range(0, 4).Select(i => Prefab(Go("AtkEffect" + i))).ToArray();

		gc.textPotions = new Text[3];
		for (int i = 0; i < 3; i++)
		{
			int type = i;
			// Each count Text is a child of its button: Potion 0 to Potion 2 are the typed labels,
			// and Potion1 to Potion3 are the printed text names.
			gc.textPotions[i] = Txt(Btn(t, "Potion " + i, () => gc.UsePotion(type)).transform, "Potion" + (i + 1));
		}

		// The action reads gc.skillScript when pressed, not when built, so assigning it a few
		// lines below is in time.
		SkillScript skill = Btn(t, "Skill", () => gc.skillScript.OnSpell()).AddComponent<SkillScript>();
		Img(Img(skill.transform, "SkillIcon").transform, "SkillEye");
		skill.imgTimer = Img(skill.transform, "SkillTimer");
		skill.spriteEyeOpen = new Sprite { name = "Eye open" };
		skill.spriteEyeClosed = new Sprite { name = "Eye closed" };
		// All three start hidden; the third is the object of a Text made inactive, so Screen does
		// not print it until it is shown.
		skill.gosObjects = new[] { Go("SkillShield", playerGo.transform, false), Go("SkillAura", playerGo.transform, false), Txt(t, "SkillCharges", active: false).gameObject };
		gc.skillScript = skill;

		gc.goTUTORIALSeta = Txt(t, "TutorialPotion", "TUTORIAL: use a small potion (Potion 0)").gameObject;
		gc.goTUTORIALTapHere = Txt(t, "TutorialTap", "TUTORIAL: Tap to hit the monster").gameObject;
		gc.goDarkScreen = Go("DarkScreen", t, false);
		gc.goPauseImg = Go("PauseImg", t, false);

		gc.levelUpScript = LevelUpPanel(t, gc, true);
		gc.getNewItem = ItemPanel(t, "NewSword", gc);
		gc.getNewItemShield = ItemPanel(t, "NewShield", gc);

		gc.goDead = Go("Dead", t, false);
		gc.goDead.AddComponent<PromptPanel>();
		Txt(gc.goDead.transform, "Dead");
		// 2 is Map's build index in Register; the Leave button at the end passes the same index.
		Btn(gc.goDead.transform, "OK", () => gc.Leave(2));

		gc.goAd = Go("Ad", t, false);
		gc.goAd.AddComponent<PromptPanel>();
		Transform box = Go("AdBox", gc.goAd.transform).transform;
		Txt(box, "AdTitle", "FREE CRYSTAL");
		Txt(box, "AdMessage", "Watch a video to get 1 crystal");
		Btn(box, "Watch", gc.ShowRewardAd);
		Action close = () =>
		{
			gc.goAd.SetActive(false);
			gc.UnPauseGame();
		};
		Btn(box, "Close", close);
		Txt(Go("AdReward", box).transform, "AdReward", "You got 1 crystal");
		// Child 4 of AdBox is the AdReward object, after AdTitle, AdMessage, Watch and Close, so
		// this OK sits beside the reward text and shares Close's action. Adding a child earlier in
		// the box shifts this index.
		Btn(box.GetChild(4), "OK", close);

		Btn(t, "Leave", () => gc.Leave(2));
	}

	// An inventory item's parts: its sprite, its text, the price on its Buy button, the equipped mark, Equip.
	static void ItemParts(Component item, string kind, int i, Action buy, Action equip, out Image image, out Text texts, out Text textsPrice, out GameObject goBack, out GameObject goBtnEquip)
	{
		image = Img(item.transform, kind + "Picture");
		texts = Txt(item.transform, kind);
		// Buy labels join kind and index, such as BuySword 3, and carry a Price text child. Equip
		// labels are Equip 3 for swords and EquipShield 3 for shields.
		textsPrice = Txt(Btn(item.transform, "Buy" + kind + " " + i, buy).transform, "Price");
		goBack = Txt(item.transform, "Mark", "EQUIPPED").gameObject;
		goBtnEquip = Btn(item.transform, (kind == "Sword" ? "Equip " : "EquipShield ") + i, equip);
	}

	static void Inventory()
	{
		SwordShopScript s = Go("Inventory").AddComponent<SwordShopScript>();
		Transform t = s.transform;
		s.textCoins = Txt(t, "Coins");
		s.imgSword = Btn(t, "Swords", () => s.SelectAba(0)).AddComponent<Image>();
		s.imgShield = Btn(t, "Shields", () => s.SelectAba(1)).AddComponent<Image>();
		s.goAbaSword = Go("SwordList", t, false);
		s.goAbaShield = Go("ShieldList", t, false);
		// There are 16 sword items and 12 shield items. Here i is the lambda's own parameter,
		// fresh on each call, so the buy and equip actions capture their index without the copy
		// that Map needs.
		s.ssi = Enumerable.Range(0, 16).Select(i =>
		{
			SwordShopItem item = Go("SwordItem", s.goAbaSword.transform).AddComponent<SwordShopItem>();
			item.i = i;
			ItemParts(item, "Sword", i, () => s.BuySword(i), () => s.Equip(i), out item.image, out item.texts, out item.textsPrice, out item.goBack, out item.goBtnEquip);
			return item;
		}).ToArray();
		s.shieldSI = Enumerable.Range(0, 12).Select(i =>
		{
			ShieldShopItem item = Go("ShieldItem", s.goAbaShield.transform).AddComponent<ShieldShopItem>();
			item.i = i;
			ItemParts(item, "Shield", i, () => s.BuyShield(i), () => s.EquipShield(i), out item.image, out item.texts, out item.textsPrice, out item.goBack, out item.goBtnEquip);
			return item;
		}).ToArray();
		s.goOnTutorial = Go("Tutorial", t, false);
		// The hints name the prompt labels that ItemParts gives: BuySword 1 and Equip 1 are the
		// buttons of the second sword item.
		Txt(s.goOnTutorial.transform, "Hint", "TUTORIAL: buy the Iron Sword (BuySword 1)");
		Txt(s.goOnTutorial.transform, "Hint", "TUTORIAL: equip it (Equip 1)");
		Btn(t, "Back", s.BtnBack);
	}

	static void Shop()
	{
		ShopScript s = Go("Shop", tag: "GameController").AddComponent<ShopScript>();
		Transform t = s.transform;
		s.potPrice = new[] { 2, 10, 40 };
		s.AtribCoinPrice = new[] { 100, 900, 8000 };
		s.AtribCrystalPrice = new[] { 1, 9, 80 };
		s.textCoins = Txt(t, "Coins");
		s.textCrystals = Txt(t, "Crystals");
		s.textsQtd = new[] { Txt(t, "Potion1"), Txt(t, "Potion2"), Txt(t, "Potion3") };
		s.goOnTutorial = Go("Tutorial", t, false);
		Txt(s.goOnTutorial.transform, "Hint", "TUTORIAL: buy 10 small potions (BuyPotion 3)");
		Txt(s.goOnTutorial.transform, "Hint", "TUTORIAL: go Back and Play");
		int[] points = { 1, 10, 100 };
		for (int i = 0; i < 6; i++)
		{
			int type = i;
			int qtd = i < 3 ? 1 : 10;
			// BuyPotion 0 to 2 are priced for 1 of potion 1 to 3, and BuyPotion 3 to 5 for 10. The
			// price text is qtd times potPrice[i % 3]: BuyPotion 3 reads "10 x potion 1: 20
			// coins".
			Txt(Btn(t, "BuyPotion " + i, () => s.BuyPotion(type)).transform, "Price", qtd + " x potion " + (i % 3 + 1) + ": " + s.potPrice[i % 3] * qtd + " coins");
		}
		for (int i = 0; i < 3; i++)
		{
			int type = i;
			// These texts are built from the arrays set on s above, so editing those arrays
			// changes the printed prices too. BuyAtributesCoins 1 reads "10 points: 900 coins".
			// The BuyCoins text is worked out from points alone, so BuyCoins 2 reads "100000
			// coins: 100 crystals".
			Txt(Btn(t, "BuyAtributesCoins " + i, () => s.BuyAtributesCoins(type)).transform, "Price", points[i] + " points: " + s.AtribCoinPrice[i] + " coins");
			Txt(Btn(t, "BuyAtributesCrystals " + i, () => s.BuyAtributesCrystals(type)).transform, "Price", points[i] + " points: " + s.AtribCrystalPrice[i] + " crystals");
			Txt(Btn(t, "BuyCoins " + i, () => s.BuyCoins(type)).transform, "Price", 1000 * points[i] + " coins: " + points[i] + " crystals");
			Btn(t, "BuyCrystal " + i, () => s.BuyCrystal(type));
		}
		// IAPManager.Instance is read when the button is pressed, not while the scene is built.
		Btn(t, "RemoveAd", () => IAPManager.Instance.BuyProductRemoveAd());
		s.levelUpScript = LevelUpPanel(t, null, false);
		Btn(t, "Back", s.Back);
	}

	static void Info()
	{
		InfoScripBack info = Go("Info").AddComponent<InfoScripBack>();
		IconPreview preview = Go("Icons", info.transform).AddComponent<IconPreview>();
		// This runs while loading, so AllItems.Instance must already hold the AllItems made in
		// Logo, or this line throws before the scene is woken. Sword sprites come first, then
		// shield sprites.
		preview.icons = AllItems.Instance.allSwords.Select(s => s.sprite).Concat(AllItems.Instance.allShields.Select(s => s.sprite)).ToArray();
		Btn(info.transform, "Back", info.Back);
	}

	static void Tasks()
	{
		TaskMainScript tasks = Go("Tasks").AddComponent<TaskMainScript>();
		tasks.trInst = Go("Content", Go("Scroll", tasks.transform).transform).transform;
		tasks.levelUp = LevelUpPanel(tasks.transform, null, false);
		// The template's children run Name, Progress, Frame (holding MonsterPicture), Done,
		// GetReward; MonsterTask goes on the template root.
		GameObject pref = Prefab(Go("Task"));
		Txt(pref.transform, "Name");
		Txt(pref.transform, "Progress");
		Img(Go("Frame", pref.transform).transform, "MonsterPicture");
		Txt(pref.transform, "Done", "DONE");
		// GetReward is built without Btn, so its label and action look up the parent's MonsterTask
		// on every call. Each copy made from the template therefore shows and claims its own task:
		// the copy whose id is 3 is pressed by typing GetReward 3.
		PromptButton reward = Go("GetReward", pref.transform).AddComponent<PromptButton>();
		reward.label = b => "GetReward " + b.transform.parent.GetComponent<MonsterTask>().id;
		reward.onClick = b => b.transform.parent.GetComponent<MonsterTask>().GetReward();
		pref.AddComponent<MonsterTask>();
		tasks.pref = pref;
		Btn(tasks.transform, "Back", tasks.Back);
	}
}
