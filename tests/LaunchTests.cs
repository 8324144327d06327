/*
 * Checks start-up: the launch screen, the menu that a new save reaches after one second, a save's
 * figures on the menu, the leaderboard call and the Info screen. An input line Prompt can't read
 * is logged and leaves the screen as it was.
 */
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchReachesTheMenuWithANewSave()
	{
		using var game = new Game();
		Assert.Contains("Buttons: GoMain", game.Screen);
		// A time given with a unit is not a line Prompt reads, so the screen stays and the log
		// names the line.
		Assert.Equal(game.Screen, game.Do("wait 1s"));
		Assert.Contains("Can't read the line: wait 1s", game.Log);
		string menu = game.Do("wait 1");
		Assert.Contains("== 1 Menu ==", menu);
		Assert.Contains("Atributes: Level: 1\n", menu);
		Assert.Contains("Coins: 50\n", menu);
		Assert.Contains("Hint: TUTORIAL: open the Shop", menu);
		Assert.DoesNotContain("TasksReady", menu);
		// A new save has no claimable task, so TasksReady is absent and only these six buttons
		// show.
		Assert.Equal("Play, Inventory, Shop, Info, Task, ShowLeaderboard", menu.Split("Buttons: ")[1].Trim());
	}

	[Fact]
	public void ASaveWithOtherFiguresShowsThem()
	{
		using var game = new Game();
		game.Restart(1, "Level=7", "Coins=1234", "Crystals=3", "QtdPot2=4", "CurSword=1", "Sword1=1", "Tutorial=3", "MonsterTask5=100", "MonsterTask9=100", "MonsterTask2=101");
		string menu = game.Do("wait 1");
		Assert.Contains("Level: 7\n", menu);
		Assert.Contains("Coins: 1234\nCrystals: 3\nPotion1: x0\nPotion2: x4\n", menu);
		Assert.Contains("Sword: [Iron Sword]", menu);
		Assert.DoesNotContain("TUTORIAL", menu);
		// Tasks 5 and 9 at 100 are claimable and task 2 at 101 is already claimed, which makes two
		// ready.
		Assert.Contains("TasksReady: 2\n", menu);
	}

	[Fact]
	public void ShowLeaderboardPutsThePlayersLevelOnTheLeaderboard()
	{
		using var game = new Game();
		game.Restart(1, "Level=12");
		game.Do("wait 1", "ShowLeaderboard");
		// The saved level, 12, is the figure that reaches the leaderboard.
		Assert.Contains("leaderboard LEADERBOARD_ID_PLACEHOLDER: local player 12", game.Log);
	}

	[Fact]
	public void InfoShowsTheItemIconsAndGoesBack()
	{
		using var game = new Game();
		string info = game.Do("wait 1", "Info");
		// The item icons run from icon0 to icon27, followed only by the Back button.
		Assert.Contains("== 6 Info ==\nicon0: [Wooden Sword]\n", info);
		Assert.Contains("icon27: [Dragon Aegis]\nButtons: Back\n", info);
		Assert.Contains("== 1 Menu ==", game.Do("Back"));
	}
}
