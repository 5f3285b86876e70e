/*
 * Checks damage, death, the health bar, regeneration and the attackers by placing components in an
 * empty scene, stepping fixed frames and reading health, interface mode and played clips. Step
 * lengths and delays are chosen so that each expected count follows from elapsed time divided by
 * the delay. The spawner test counts bots by tag after every two seconds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Health, its bar, the player's regeneration and death, and the bots that attack.
/// </summary>
public class HealthTests : SceneTest
{
	[Fact]
	public void DamageLowersHealth_ZeroAndBelowKill ()
	{
		DestroyableObject target = Add<DestroyableObject>();
		target.health = 20;
		target.damageClips = Clips("ouch");
		target.deathClips = Clips("argh");
		Frames(1, 0.1f);
		// 20 - 5 leaves 15. The next 15 brings health to exactly 0, which already counts as death.
		target.TakeDamage(5);
		Assert.Equal(15, target.currentHealth);
		Assert.False(target.isDeath);
		target.TakeDamage(15);
		Assert.True(target.isDeath);
		target.TakeDamage(1);
		Assert.Equal(0, target.currentHealth);
		// The hit after death keeps health at 0 and plays nothing, so exactly one damage clip and
		// one death clip are heard.
		Assert.Equal(new[] { "ouch", "argh" }, Played(target));
	}

	[Fact]
	public void BarFacesTheMainCamera_AndShowsTheHealthLeft ()
	{
		GameObject view = new GameObject("Camera") { tag = "MainCamera" };
		view.AddComponent<Camera>();
		view.transform.position = new Vector3(0, 0, -10);
		HealthBarDO target = Add<HealthBarDO>();
		target.health = 10;
		target.healthBar = new GameObject("Bar").transform;
		target.healthBar.parent = target.transform;
		target.HBGreen = new GameObject("Green").transform;
		target.HBGreen.parent = target.healthBar;
		target.HBRed = new GameObject("Red").transform;
		target.HBRed.parent = target.healthBar;
		Frames(1, 0.1f);
		// The camera sits at z -10, so a bar turned to face it points along -z.
		Near(new Vector3(0, 0, -1), target.healthBar.forward);

		target.TakeDamage(4);
		// With 4 of 10 lost, green scales to the 0.6 left and red to the 0.4 lost, and the two
		// shift apart along x.
		Near(new Vector3(1, 1, 0.6f), target.HBGreen.localScale);
		Near(new Vector3(2, 0, 0), target.HBGreen.localPosition);
		Near(new Vector3(1, 1, 0.4f), target.HBRed.localScale);
		Near(new Vector3(-3, 0, 0), target.HBRed.localPosition);
		// A killing hit leaves the bar as it was.
		target.TakeDamage(6);
		Near(new Vector3(1, 1, 0.6f), target.HBGreen.localScale);
	}

	[Fact]
	public void PlayerRegeneratesEveryRegenDelay_DeathLoses ()
	{
		UserInterface ui = Add<UserInterface>("Interface");
		SoundPlayer sounds = ui.gameObject.AddComponent<SoundPlayer>();
		sounds.sounds = Clips("win", "loose");
		PlayerDestroyableObject player = Add<PlayerDestroyableObject>("Player");
		player.health = 10;
		player.regenDelay = 0.5f;
		player.regeneration = 2;
		// With 0.25 s frames and a 0.5 s delay, regeneration lands on the third and sixth frames,
		// 2 points each. Health climbs past its starting 10.
		Frames(2, 0.25f);
		Assert.Equal(10, player.currentHealth);
		Frames(1, 0.25f);
		Assert.Equal(12, player.currentHealth);
		Frames(2, 0.25f);
		Assert.Equal(12, player.currentHealth);
		Frames(1, 0.25f);
		Assert.Equal(14, player.currentHealth);

		// Damage of 14 takes the regenerated total to 0. Death switches the interface to Loose and
		// plays that clip on its SoundPlayer.
		player.TakeDamage(14);
		Assert.Equal(InterfaceMode.Loose, ui.Mode);
		Assert.Equal(new[] { "loose" }, Played(sounds));
	}

	[Fact]
	public void BotHurtsItsTargetEveryAttackDelayOnlyWithinRange ()
	{
		DestroyableObject player = Add<DestroyableObject>("Player");
		player.health = 100;
		Bot bot = Add<Bot>("Bot");
		bot.transform.position = new Vector3(0, 0, 3);
		bot.target = player.transform;
		bot.attackDistance = 5;
		bot.attackDelay = 0.5f;
		bot.damage = 10;
		// A distance of 3 is within the range of 5. One second at a 0.5 s delay gives two 10-point
		// hits, taking health from 100 to 80.
		Frames(4, 0.25f);
		Assert.Equal(80, player.currentHealth);

		// At 6 units the bot is past the range of 5, so health stays at 80.
		bot.transform.position = new Vector3(0, 0, 6);
		Frames(4, 0.25f);
		Assert.Equal(80, player.currentHealth);
	}

	[Fact]
	public void SpawnerSendsAGroupAtOnce_ThenEverySpawnTime_GrowingUpTo3 ()
	{
		DestroyableObject player = Add<DestroyableObject>("Player");
		GameObject prefab = new GameObject("Bot") { tag = "Bot", isPrefab = true };
		prefab.AddComponent<Bot>();
		Spawner spawner = Add<Spawner>("Spawner");
		spawner.transform.position = new Vector3(10, 0, 10);
		spawner.botPrefab = prefab;
		spawner.botTarget = player.transform;
		spawner.spawnCount = 2;
		spawner.spawnSpread = 1;
		spawner.spawnTime = 1;
		Frames(1, 0.5f);
		Bot[] bots = Tagged("Bot").Select(bot => bot.GetComponent<Bot>()).ToArray();
		Assert.Equal(2, bots.Length);
		Assert.All(bots, bot => Assert.Same(player.transform, bot.target));
		// A spread of 1 around x 10 keeps each bot between 9 and 11.
		Assert.All(bots, bot => Assert.InRange(bot.transform.position.x, 8.999f, 11.001f));

		int[] totals = new int[4];
		for(int group = 0; group < 4; group ++)
		{
			Frames(4, 0.5f);
			totals[group] = Tagged("Bot").Length;
		}
		// After the first 2 bots, the four 2 s groups add 2, then 3, 3 and 3.
		Assert.Equal(new[] { 4, 7, 10, 13 }, totals);
	}
}
