/*
 * Plays the map and the fight screen: which phases show, what a phase lists, the fight that runs
 * by itself, taps, kills, level-ups, drops, potions, the skill, death, bosses and the reward ad.
 * Fight builds most of these runs: it restarts with the given edits plus Tutorial=3, then goes
 * from the menu through the map into the current phase. The caller owns the returned Game and
 * disposes of it. Shown reads numbers back out of the screen text. A fixed seed keeps the random
 * damage, loot and drops repeatable within each test.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MapFightTests
{
	// Past the tutorial, with the best sword: a tap kills any monster of the first phases.
	static readonly string[] strong = { "Tutorial=3", "Sword15=1", "CurSword=15" };

	// The newest text of that name: a clone made later prints later.
	static int Shown(string screen, string name) => int.Parse(Regex.Matches(screen, name + @": (\d+)").Last().Groups[1].Value);

	static Game Fight(params string[] save)
	{
		var game = new Game();
		// Tutorial=3 comes last, so it overrides any Tutorial edit among the arguments.
		game.Restart(1, save.Concat(new[] { "Tutorial=3" }).ToArray());
		game.Do("wait 1", "Play", "Fight");
		return game;
	}

	[Fact]
	public void PhasesShowByLevelAndBeatenBosses()
	{
		using var game = new Game();
		game.Restart(1, "Level=13", "Tutorial=3");
		// Level 13 unlocks phases up to Phase 7.
		Assert.Contains("Phase 6, Phase 7, Fight", game.Do("wait 1", "Play"));
		// Level=13 and Tutorial=3 stay from the earlier edits; with the first boss beaten, Phase 8
		// opens.
		game.Restart(1, "BossI=1", "CurFase=8");
		Assert.Contains("Phase 7, Phase 8, Fight", game.Do("wait 1", "Play"));
	}

	[Fact]
	public void APhasePointListsItsMonstersAndFightOpensIt()
	{
		using var game = new Game();
		game.Restart(1, "Level=2", "Tutorial=3");
		string map = game.Do("wait 1", "Play", "Phase 1");
		Assert.Contains("MonsterInfo: Slime\n", map);
		// Phase 1 opens as Forest 2 in the fight, so phase indices count from zero.
		Assert.Contains("MonsterPicture: [Rat]\nMonsterInfo: Rat\nEXP: 52\nLife: 120\nDamage: 2-4\nAtk Speed: 1.474\nLoot: (1-10)Coins, Iron Sword, Buckler\n", map);
		Assert.Contains("MonsterInfo: Bat\n", map);
		// Phase 2 is not offered at level 2, so the press is logged and the screen stays.
		Assert.Equal(map, game.Do("Phase 2"));
		Assert.Contains("No button to press: Phase 2", game.Log);
		Assert.Contains("Phase: Forest 2\n", game.Do("Fight"));
		Assert.Equal("1", game.Saved["CurFase"]);
	}

	[Fact]
	public void EveryFourthMapVisitShowsTheVideoAd()
	{
		using var game = new Game();
		// Three visits to the map show no ad and the fourth shows one; a fifth visit shows none,
		// hence exactly one match.
		game.Do("wait 1", "Play", "Back", "Play", "Back", "Play", "Back");
		Assert.DoesNotContain("shown: video", game.Log);
		Assert.Contains("== 1 Menu ==", game.Screen);
		game.Do("Play", "Back", "Play");
		Assert.Single(Regex.Matches(game.Log, "Ads stand-in. shown: video"));
	}

	[Fact]
	public void TheFightRunsByItselfAndTapHits()
	{
		using var game = Fight("CurLife=45");
		string fight = game.Do("wait 3");
		// Two slime hits of 1 in three seconds take the player from 45 to 43, while the player's
		// own attacks take the monster below its 30.
		Assert.Contains("Life: 43/45\n", fight);
		Assert.True(Shown(fight, "MonsterLife") < 30);
		int life = Shown(fight, "MonsterLife");
		fight = game.Do("Tap");
		// A tap's damage comes straight off the monster life shown before the tap.
		Assert.Equal(life - Shown(fight, "DamageOnMonster"), Shown(fight, "MonsterLife"));
		// The wooden shield at level 20 (Defense: 96 in the inventory) stops the slime's hits of 1.
		game.Restart(1, "CurLife=45", "Shield0=20");
		Assert.Contains("Life: 45/45\n", game.Do("wait 1", "Play", "Fight", "wait 3"));
	}

	[Fact]
	public void CriticalsRaiseAndDefenceLowersTheDamage()
	{
		using var game = Fight("CurLife=45", "CritcChance=1000", "CritcMultiply=100", "DefenseChance=200", "Defense=200");
		// Critical and defence figures this high bring the slime's hit down to 0 and push a tap's
		// damage to at least 10.
		Assert.Contains("DamageOnPlayer: 0\n", game.Do("wait 1.7"));
		Assert.Contains("Life: 45/45\n", game.Screen);
		Assert.True(Shown(game.Do("Tap"), "DamageOnMonster") >= 10);
	}

	[Fact]
	public void AKillPaysCountsTheTaskGivesExpAndBringsANewMonster()
	{
		using var game = Fight(strong);
		string fight = game.Do("Tap");
		// One tap kills a slime: 26 of the 50 exp needed, 1 to 4 coins added to the 50, and a
		// fresh slime at full life.
		Assert.Contains("Experience: 26/50\n", fight);
		Assert.Contains("MonsterLife: 30/30\n", fight);
		Assert.InRange(Shown(fight, "Coins"), 51, 54);
		Assert.Contains("== 2 Map ==", game.Do("Leave"));
		// Leave saves the kill count for task 0, the coins on screen and the player's current
		// life.
		Assert.Equal("1", game.Saved["MonsterTask0"]);
		Assert.Equal(Shown(fight, "Coins").ToString(), game.Saved["Coins"]);
		Assert.Equal("10", game.Saved["CurLife"]);
	}

	[Fact]
	public void LevelUpPausesForThreePointsWithinTheCaps()
	{
		using var game = Fight(strong.Append("Agility=99").ToArray());
		// Two kills give 52 exp, which passes 50, so the panel asks for three points; with Agility
		// at 99, its plus button is not offered.
		string panel = game.Do("Tap", "Tap");
		Assert.Contains("Points: Atributes: 3\n", panel);
		Assert.DoesNotContain("+ 2", panel);
		Assert.DoesNotContain("Exit", panel);
		// Removing a point from an attribute that was never raised changes nothing.
		Assert.Equal(panel, game.Do("- 0"));
		// Exit shows only once all three points are placed. Two on strength keep it hidden, a
		// third on vitality shows it, and taking that one back hides it again.
		Assert.DoesNotContain("Exit", game.Do("+ 0", "+ 0"));
		Assert.Contains("Exit", game.Do("+ 1"));
		Assert.DoesNotContain("Exit", game.Do("- 1"));
		string fight = game.Do("+ 1", "Exit");
		Assert.DoesNotContain("Points", fight);
		Assert.Contains("PlayerLevel: Level: 2\n", fight);
		// After the level-up the player is at full life, and the fight goes on with a fresh
		// monster.
		Assert.Contains("Life: 105/105\n", fight);
		Assert.Contains("MonsterLife: 30/30\n", fight);
		game.Do("Leave");
		Assert.Equal(new[] { "4", "3", "100" }, new[] { game.Saved["Strength"], game.Saved["Vitality"], game.Saved["Agility"] });
		// A beetle's 234 exp from level 1 passes the marks of levels 2, 3 and 4: three levels, their points together.
		game.Restart(1, "Level=1", "Experience=0", "CurFase=2");
		game.Do("wait 1", "Play", "Fight");
		// Until keeps tapping until the panel shows, up to its default of 200 taps.
		panel = game.Until("Tap", "Points");
		Assert.Contains("Points: Atributes: 9\nAtributes: Level: 4\n", panel);
		fight = game.Do(Enumerable.Repeat("+ 0", 9).Append("Exit").ToArray());
		// With all nine points spent, experience carries on from 234 toward the next mark of 400.
		Assert.Contains("PlayerLevel: Level: 4\nExperience: 234/400\n", fight);
	}

	[Fact]
	public void ADropOpensItsPanelWithTheItemsNewLevel()
	{
		using var game = Fight(strong.Concat(new[] { "Level=3", "Sword1=1", "CurFase=1" }).ToArray());
		// Drops are rare, so up to 1000 taps are allowed; the already owned Iron Sword drops again
		// at level 2.
		string panel = game.Until("Tap", "New", 1000);
		Assert.Contains("NewSwordPicture: [Iron Sword]\nNewSword: Iron Sword\nLevel: 2\nAttack: 1-11\nMinimum Level: 1\nDrop Rate: 3.75%\n", panel);
		// While the drop panel is open, a second of waiting deals no damage to either side.
		Assert.DoesNotContain("DamageOn", game.Do("wait 1"));
		Assert.DoesNotContain("New", game.Do("OK"));
		Assert.Contains("DamageOnMonster", game.Do("Tap"));
	}

	// A level-up and a drop on one kill: the drop's panel, made later, lies on top; each covers the fight until it closes.
	[Fact]
	public void AShownPanelTakesThePressesUntilItCloses()
	{
		using var game = new Game();
		// With seed 4 the killing tap also drops the Iron Sword, and 199 exp puts the level-up one
		// kill away.
		game.Restart(4, strong.Concat(new[] { "Level=3", "CurFase=1", "Experience=199" }).ToArray());
		string panels = game.Do("wait 1", "Play", "Fight", "Tap");
		Assert.Contains("Points: Atributes: 3\n", panels);
		Assert.Contains("NewSword: Iron Sword\n", panels);
		Assert.EndsWith("Buttons: OK\n", panels);
		// While the OK panel lies on top, Leave is refused.
		game.Do("Leave", "+ 0");
		Assert.Contains("No button to press: Leave", game.Log);
		// After OK the points panel is on top, so Leave is refused again and that panel's buttons
		// show.
		Assert.EndsWith("Buttons: + 0, - 0, + 1, - 1, + 2, - 2, + 3, - 3, + 4, - 4, + 5, - 5, + 6, - 6\n", game.Do("OK", "Leave"));
		Assert.Contains("Points: Atributes: 3\n", game.Screen);
		// Three points on strength and Exit bring back the fight buttons.
		Assert.EndsWith("Skill, Leave\n", game.Do("+ 0", "+ 0", "+ 0", "Exit"));
		Assert.Contains("== 2 Map ==", game.Do("Leave"));
		Assert.Equal("5", game.Saved["Strength"]);
	}

	[Fact]
	public void PotionsHealAndCountDownUntilNoneIsLeft()
	{
		using var game = Fight("Level=100", "CurLife=10", "QtdPot1=1", "QtdPot2=1", "QtdPot3=1");
		// At level 100 the total is 3015; potion index 1 heals 500, taking the player from 10 to
		// 510.
		Assert.Contains("Life: 510/3015\n", game.Do("Potion 1"));
		// Index 2 heals 1500, and index 0 then heals 150, giving 2160.
		Assert.Contains("Life: 2010/3015\n", game.Do("Potion 2"));
		string fight = game.Do("Potion 0");
		Assert.Contains("Life: 2160/3015\n", fight);
		Assert.Contains("Potion1: x0\nPotion2: x0\nPotion3: x0\n", fight);
		// With no potions left, these presses heal nothing.
		Assert.Contains("Life: 2160/3015\n", game.Do("Potion 0", "Potion 1", "Potion 2"));
	}

	[Fact]
	public void TheSkillBlocksTheNextLevelHitsOnceCooledDown()
	{
		using var game = Fight("Level=2", "CurLife=75");
		string fight = game.Do("Skill");
		// Using the skill closes the eye and arms two charges, and each blocked hit spends one.
		Assert.Contains("SkillEye: [Eye closed]\nSkillCharges: x2\n", fight);
		Assert.Contains("SkillCharges: x1\n", game.Do("wait 1.5"));
		// A second use while the skill cools down leaves the charges as they are.
		Assert.Contains("SkillCharges: x1\n", game.Do("Skill"));
		fight = game.Do("wait 1.5");
		Assert.DoesNotContain("SkillCharges", fight);
		Assert.Contains("Life: 75/75\n", fight);
		// Once the charges are spent, the next hit gets through and takes the player from 75 to
		// 74.
		Assert.Contains("Life: 74/75\n", game.Do("wait 1.5"));
	}

	[Fact]
	public void DeathListsThePenaltyRefillsLifeAndGoesBackToTheMap()
	{
		using var game = Fight("CurLife=1", "Coins=100", "Experience=30");
		// A player with 1 life dies to the first hit, and the death panel already shows life
		// refilled.
		string dead = game.Do("wait 1.5");
		Assert.Contains("Dead: PENALITY:\n-YOU LOSE YOUR EXP PROGRESS\n-YOU LOSE 25% OF TOTAL COINS\n", dead);
		Assert.Contains("Life: 45/45\n", dead);
		Assert.Contains("== 2 Map ==", game.Do("OK"));
		// Death costs 25 of the 100 coins and all 30 exp.
		Assert.Equal(new[] { "75", "0", "45" }, new[] { game.Saved["Coins"], game.Saved["Experience"], game.Saved["CurLife"] });
	}

	[Fact]
	public void ABossKilledOpensTheNextRegion()
	{
		using var game = new Game();
		game.Restart(1, strong.Concat(new[] { "Level=20", "Strength=100", "CurFase=7" }).ToArray());
		// At CurFase 7, Phase 7 is the last one listed while the boss is unbeaten.
		Assert.Contains("Phase 7, Fight", game.Do("wait 1", "Play"));
		Assert.Contains("Phase: Forest Boss\nCoins", game.Do("Fight"));
		// Killing the boss leaves the fight for the map without a button press.
		string map = game.Until("Tap", "== 2 Map ==");
		// The next region's phases 8 to 13 open, CurFase moves past the boss to 8, and BossI is
		// saved.
		Assert.Contains("Phase 7, Phase 8, Phase 9, Phase 10, Phase 11, Phase 12, Phase 13, Fight", map);
		Assert.Equal(new[] { "8", "1" }, new[] { game.Saved["CurFase"], game.Saved["BossI"] });
	}

	[Fact]
	public void AfterTenMinutesTheRewardAdGivesACrystal()
	{
		using var game = new Game();
		game.Restart(1, strong.Append("Level=20").ToArray());
		// Ten minutes pass before the map, then 14 seconds in the fight; further taps bring up the
		// offer.
		game.Do("wait 600", "Play", "Fight", "wait 14");
		string ad = game.Until("Tap", "AdTitle");
		Assert.Contains("AdTitle: FREE CRYSTAL\nAdMessage: Watch a video to get 1 crystal\n", ad);
		Assert.Contains("Buttons: Watch, Close\n", ad);
		string reward = game.Do("Watch");
		Assert.Contains("shown: rewardedVideo", game.Log);
		// Watching gives one crystal and replaces the message with the reward text.
		Assert.Contains("Crystals: 1\n", reward);
		Assert.Contains("AdTitle: FREE CRYSTAL\nAdReward: You got 1 crystal\n", reward);
		Assert.DoesNotContain("AdTitle", game.Do("OK", "wait 3"));
		// OK closes the ad and the fight goes on, with the slime hitting again.
		Assert.Contains("DamageOnPlayer", game.Screen);
	}
}
