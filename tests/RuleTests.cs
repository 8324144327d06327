/*
 * Calls the scripts' methods directly instead of pressing buttons: Life's healing and damage,
 * MapSave's boss phases and saved defeats, PlayerAtributes' task counts, item losses and saving,
 * and the skill's cooldown. Where a scene or the save file is needed, Game provides the folder and
 * fresh statics.
 */
using UnityEngine;
using Xunit;

// The rules the jobs rest on, through the scripts themselves.
public class RuleTests
{
	[Fact]
	public void LifeHealsUpToTheTotalAndDiesAtZero()
	{
		var life = new Life();
		life.InitLife(100, 90, 50);
		Assert.Equal(0.8f, life.GetPercent());
		// Heal returns false below the total and true on reaching it. From 90, healing 5 gives 95,
		// and 50 more overflows by 45, which is kept in excesso.
		Assert.False(life.Heal(5));
		Assert.True(life.Heal(50));
		Assert.Equal(45, life.excesso);
		Assert.Equal(100, life.curLife);
		Assert.False(life.TakeDamage(99));
		// Damage of 99 leaves 1; the next 5 kills, and life stops at 0.
		Assert.True(life.TakeDamage(5));
		Assert.Equal(0, life.curLife);
	}

	[Fact]
	public void MapSaveKnowsEachRegionsBossAndSavesItsDefeat()
	{
		using var game = new Game();
		MapSave map = GameObject.FindGameObjectWithTag("MapSave").GetComponent<MapSave>();
		int region = 0;
		// The boss phases are 7, 16 and 26, one for each of the three regions.
		foreach (int boss in new[] { 7, 16, 26 })
		{
			map.curFase = boss - 1;
			Assert.False(map.IsBoss());
			// Off a boss phase, BossDefeat changes nothing. On one, it moves curFase past the boss
			// and marks that region as beaten.
			map.BossDefeat();
			Assert.Equal(boss - 1, map.curFase);
			map.curFase = boss;
			Assert.True(map.IsBoss());
			Assert.Equal(0, map.bossConclude[region]);
			map.BossDefeat();
			Assert.Equal(boss + 1, map.curFase);
			Assert.Equal(1, map.bossConclude[region++]);
		}
		map.curFase = 3;
		map.bossConclude = new int[3];
		// LoadFases reads back the saved defeats and the phase after the last boss, replacing the
		// values set here.
		map.LoadFases();
		Assert.Equal(27, map.curFase);
		Assert.Equal(new[] { 1, 1, 1 }, map.bossConclude);
	}

	[Fact]
	public void PlayerAtributesCountsKillsLosesItemsAndSaves()
	{
		using var game = new Game();
		PlayerAtributes p = PlayerAtributes.Instance;
		for (int i = 0; i < 101; i++)
		{
			// 101 kills of monster 3 stop at 100.
			p.KillMonster(3);
		}
		Assert.Equal(100, p.monsterTasks[3]);
		p.swords[4] = 2;
		p.curSword = 4;
		// Losing the equipped sword removes it whatever its level, and the Wooden Sword is
		// equipped instead.
		p.LossSword();
		Assert.Equal(new[] { 0, 0, 1 }, new[] { p.curSword, p.swords[4], p.swords[0] });
		p.swords[0] = 0;
		// Even when the Wooden Sword is not owned, a loss gives it back.
		p.LossSword();
		Assert.Equal(1, p.swords[0]);
		p.shields[2] = 1;
		p.curShield = 2;
		p.LossShield();
		Assert.Equal(new[] { 0, 0, 1 }, new[] { p.curShield, p.shields[2], p.shields[0] });
		p.coins = 77;
		p.SaveAtributes();
		Assert.Equal("77", game.Saved["Coins"]);
		Assert.Equal("100", game.Saved["MonsterTask3"]);
		// A restart resets the statics, so these values can come only from the save file.
		game.Restart();
		Assert.Equal(77, PlayerAtributes.Instance.coins);
		Assert.Equal(100, PlayerAtributes.Instance.monsterTasks[3]);
	}

	[Fact]
	public void TheSkillCoolsDownForThreeHundredSeconds()
	{
		using var game = new Game();
		game.Do("wait 1");
		Assert.True(PlayerAtributes.Instance.UseSkill());
		Assert.False(PlayerAtributes.Instance.UseSkill());
		// After 299 seconds the skill is still cooling down; one more second makes it ready.
		game.Do("wait 299");
		Assert.False(PlayerAtributes.Instance.UseSkill());
		game.Do("wait 1");
		Assert.True(PlayerAtributes.Instance.UseSkill());
	}
}
