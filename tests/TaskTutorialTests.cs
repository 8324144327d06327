/*
 * Follows the task list, the tutorial from a new save to the first equipped sword, and a restart
 * that must show the same menu and map as before it. A task at 100 kills is claimable, and
 * claiming it sets the count to 101 and gives five attribute points.
 */
using Xunit;

public class TaskTutorialTests
{
	[Fact]
	public void AClaimableTaskIsRewardedWithFivePoints()
	{
		using var game = new Game();
		// Task 3 is claimable, task 4 is already claimed, task 5 is in progress and task 0 is
		// untouched.
		game.Restart(1, "MonsterTask3=100", "MonsterTask4=101", "MonsterTask5=42");
		string tasks = game.Do("wait 1", "Task");
		Assert.Contains("Name: Slime\nProgress: (0/100)\nMonsterPicture: [Slime]\n", tasks);
		Assert.Contains("Name: Bat\nProgress: (100/100)\nMonsterPicture: [Bat]\nName: Snake", tasks);
		Assert.Contains("Name: Snake\nProgress: (100/100)\nMonsterPicture: [Snake]\nDone: DONE\n", tasks);
		Assert.Contains("Name: Wolf\nProgress: (42/100)\n", tasks);
		// Only the claimable task gets a GetReward button.
		Assert.Contains("Buttons: GetReward 3, Back", tasks);
		string panel = game.Do("GetReward 3");
		Assert.Contains("Name: Bat\nProgress: (100/100)\nMonsterPicture: [Bat]\nDone: DONE\n", panel);
		Assert.Contains("Points: Atributes: 5\n", panel);
		// The five points go on vitality, raising it from 1 to 6.
		game.Do("Back", "+ 1", "+ 1", "+ 1", "+ 1", "+ 1");
		// Exit returns to the task list, whose only button is now Back.
		Assert.Contains("Buttons: Back", game.Do("Exit"));
		Assert.DoesNotContain("TasksReady", game.Do("Back"));
		Assert.Equal(new[] { "101", "6" }, new[] { game.Saved["MonsterTask3"], game.Saved["Vitality"] });
	}

	[Fact]
	public void TheTutorialLeadsFromANewSaveToTheFirstSword()
	{
		using var game = new Game();
		// The ten-pack moves the tutorial on to Play.
		game.Do("wait 1", "Shop", "BuyPotion 3", "Back");
		Assert.Contains("Hint: TUTORIAL: choose Forest 1", game.Do("Play"));
		string fight = game.Do("Fight", "wait 3");
		Assert.Contains("TutorialPotion: TUTORIAL: use a small potion", fight);
		Assert.Contains("MonsterLife: 30/30\nMonsterPicture: [Slime]\n", fight);
		// Until the small potion is used, Tap is not among the buttons.
		Assert.DoesNotContain("Tap", fight.Split("Buttons")[1]);
		fight = game.Do("Potion 0");
		Assert.Contains("TutorialTap: TUTORIAL: Tap to hit the monster", fight);
		Assert.Contains("Buttons: Tap", fight);
		// After the first kill, the tutorial returns to the menu.
		string menu = game.Until("Tap", "== 1 Menu ==");
		Assert.Contains("Hint: TUTORIAL: open the Inventory", menu);
		Assert.Contains("Hint: TUTORIAL: buy the Iron Sword", game.Do("Inventory"));
		Assert.Contains("Hint: TUTORIAL: equip it", game.Do("BuySword 1"));
		Assert.DoesNotContain("TUTORIAL", game.Do("Equip 1"));
		Assert.DoesNotContain("TUTORIAL", game.Do("Back"));
		// With the tutorial over, the fight runs normally: one slime hit of 1 within 1.5 seconds.
		Assert.Contains("Life: 44/45\n", game.Do("Play", "Fight", "wait 1.5"));
	}

	[Fact]
	public void ARestartReadsBackWhatWasSaved()
	{
		using var game = new Game();
		game.Restart(1, "Level=13", "Tutorial=3", "QtdPot3=2", "Crystals=7", "MonsterTask6=100", "BossI=1", "CurFase=0");
		// These presses change coins, potions, items, tasks and phase, all of which the restart
		// must read back.
		game.Do("wait 1", "Shop", "BuyPotion 3", "Back", "Inventory", "BuyShield 1", "EquipShield 1", "Back");
		string map = game.Do("Play", "Phase 5");
		game.Do("Fight", "Tap", "Leave");
		string menu = game.Do("Back");
		game.Restart();
		// The menu after the restart matches the one shown before it.
		Assert.Equal(menu, game.Do("wait 1"));
		// The beaten boss keeps Phase 8 open even with CurFase at 0.
		Assert.Contains("Phase 8, Fight", map);
		Assert.Equal(map, game.Do("Play"));
	}
}
