using System.Linq;
using UnityEngine;
using Xunit;

public class PickupsTests : LevelScene
{
	static GameObject[] Coins() { return GameObject.FindGameObjectsWithTag("Coins").OrderBy(c => c.transform.position.z).ToArray(); }

	static ICar Car { get { return Level.GetPlayerController(); } }

	// Coins count on the HUD and fly to it; life, artefact (XP) and time bonus; an obstacle's damage
	// and a projectile on a crate; the coins taken stay gone when the level is played again; the car dies
	// when its life runs out.
	[Fact]
	public void PickupsCountDamageHurtsAndTakenCoinsStayGone()
	{
		StartLevel(edit: saved => saved.coinsGlobal = 40);
		GameObject[] coins = Coins();
		SendTrigger(coins[0]);
		SendTrigger(coins[1]);
		Frames(1);
		Assert.Equal("42", Text("CoinsText"));
		Until(() => !coins[0] && !coins[1], "the coins flown to the HUD");

		Car.ApplyDamage(30);
		Assert.Equal("70", Text("HealthText"));
		Assert.True(Level.GetInGameInterface().damageIndicator.activeSelf);
		SendTrigger(Find("LifeBonus"));
		Assert.Equal("80", Text("HealthText"));
		SendTrigger(Find("Artefact"));
		Frames(1);
		Assert.Equal("100", Text("XPText"));
		float time = Level.GetTimeManager().GetFloatTime();
		SendTrigger(Thing("TimeBonus", "TimeBonus", 45));
		Assert.Equal(time + 10, Level.GetTimeManager().GetFloatTime(), 1);

		GameObject crate = Thing("CrateTrigger", "DynamicObject", 60, typeof(DynamicObject), typeof(Explosion));
		GameObject mortar = new GameObject("Mortar", typeof(Damage));
		Frames(1);
		mortar.SendMessage("OnTriggerEnter", crate.collider);
		Frames(1);
		Assert.Equal(15, crate.GetComponent<DynamicObject>().objectLife);
		Assert.False(mortar);

		SendTrigger(Find("Finish"));
		Popup("LevelCompleted_Popup");
		OpenLevel(0, 0, 0);
		Assert.Equal(new[] { 14f }, Coins().Select(c => c.transform.position.z));

		Car.ApplyDamage(60);
		Assert.Equal("40", Text("HealthText"));
		Car.ApplyDamage(60);
		Assert.True(LevelController.carDead);
		Popup("LevelFailed_Popup");
		Assert.Empty(PlayerLoop.exceptions);
	}

	// A level whose coins were all taken has none on replay.
	[Fact]
	public void AllCoinsTakenStayGoneOnReplay()
	{
		StartLevel();
		GameObject[] coins = Coins();
		foreach (GameObject coin in coins) SendTrigger(coin);
		Until(() => coins.All(c => !c), "the coins flown to the HUD");
		SendTrigger(Find("Finish"));
		Popup("LevelCompleted_Popup");
		OpenLevel(0, 0, 0);
		Assert.Empty(Coins());
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Life never goes above 100, by a life bonus or a repair, and shows no less than 0.
	[Fact]
	public void LifeStopsAt100AndShowsNoLessThan0()
	{
		StartLevel();
		TextMesh life = Find("HealthText").GetComponent<TextMesh>();
		Transform bar = Find("Health_Bar").transform;
		Car.ApplyDamage(5);
		SendTrigger(Find("LifeBonus"));
		Assert.Equal(100, LevelController.carLife);
		Car.ApplyDamage(20);
		Car.ApplyDamage(-50);
		Assert.Equal(100, LevelController.carLife);
		Car.ApplyDamage(130);
		Assert.Equal("0", life.text);
		Assert.Equal(0, bar.localScale.x);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// Coins taken less than half a second apart raise the coin sound's pitch by 0.1 each; a pause resets it.
	[Fact]
	public void QuickCoinsRaiseThePitch()
	{
		StartLevel();
		AudioSource sound = LevelController.coinsSound.audioSource;
		GameObject[] coins = Coins();
		var pitches = new float[3];
		for (int i = 0; i < 3; i++)
		{
			SendTrigger(coins[i]);
			pitches[i] = sound.pitch;
			Frames(6);
		}
		Assert.Equal(new[] { 1f, 1f, 1.1f }, pitches.Select(p => (float)System.Math.Round(p, 2)));
		Assert.Equal(3, sound.oneShots.Count);
		PlayerLoop.Run(0.6f);
		SendTrigger(Thing("Coins", "Coins", 16));
		Assert.Equal(1, sound.pitch);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
