using System.Linq;
using UnityEngine;
using Xunit;

public class BoostsTests : LevelScene
{
	static bool Masked(int item) { return Find("IconMask" + item).renderer.enabled; }

	// Power gives +20% speed and damage (a shot hits for 12) for ten seconds, repair 50 life,
	// time 30 seconds, each spending one item and covering its icon with the cooldown mask; with none
	// left the item's button offers to buy more, which stays unpaid.
	[Fact]
	public void BoostsSpendItemsAndOfferMoreWhenNoneAreLeft()
	{
		StartLevel(edit: saved => saved.propPowerCount = saved.propMaintainCount = saved.propTimeCount = 1);
		float powerAt = Time.time;
		Click("InGameItem1");
		Assert.Equal("x0", Text("Item1Num"));
		Assert.Equal(1.2f, ItemManager.damageRate);
		Assert.Equal(1.2f, ItemManager.speedRate);
		Assert.True(Masked(1));
		Assert.Equal(10, Find("IconMask1").GetComponent<MeshFilter>().mesh.vertices.Length);
		GameObject crate = Thing("Crate", "DynamicObject", 30, typeof(DynamicObject), typeof(Explosion));
		Frames(1);
		new GameObject("Shot", typeof(Bullet)).SendMessage("OnTriggerEnter", crate.collider);
		Assert.Equal(25 - 12, crate.GetComponent<DynamicObject>().objectLife);

		Level.GetPlayerController().ApplyDamage(70);
		Click("InGameItem2");
		Assert.Equal("80", Text("HealthText"));
		float time = Level.GetTimeManager().GetFloatTime();
		Click("InGameItem3");
		Assert.Equal(time + 30, Level.GetTimeManager().GetFloatTime(), 1);
		Assert.Equal(0, Status.savedProperties.propTimeCount);
		Assert.True(Masked(2) && Masked(3));

		PlayerLoop.Run(1.1f);
		Assert.False(Masked(1) || Masked(2) || Masked(3));
		Assert.Equal(1.2f, ItemManager.damageRate);
		Until(() => ItemManager.damageRate == 1, "the power's end");
		Assert.Equal(1, ItemManager.speedRate);
		Assert.InRange(Time.time - powerAt, 9.5f, 10.5f);

		Click("InGameItem1");
		Popup("Confirm_Popup");
		Assert.Equal(0, Time.timeScale);
		Buttons.TriggerButtonUpEvent(new GameObject("Confirm_EnterButton"));
		Assert.Contains(AndroidJavaObject.calls, c => c.method == "Pay" && (string)c.args[0] == "TOOL5");
		Frames(10);
		Assert.Equal(0, Status.savedProperties.propPowerCount);
		Buttons.TriggerButtonUpEvent(new GameObject("Confirm_CancelButton"));
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// A second power boost within ten seconds lasts ten seconds from its press, under one effect.
	[Fact]
	public void SecondPowerBoostLastsItsOwnTenSeconds()
	{
		StartLevel(edit: saved => saved.propPowerCount = 2);
		Click("InGameItem1");
		PlayerLoop.Run(5f);
		Click("InGameItem1");
		float secondAt = Time.time;
		PlayerLoop.Run(6f);
		Assert.Equal(1.2f, ItemManager.speedRate);
		Assert.Single(Object.FindObjectsOfType(typeof(Transform)), t => t.name == "PowerEffect(Clone)");
		Until(() => ItemManager.speedRate == 1, "the power's end");
		Assert.InRange(Time.time - secondAt, 9.5f, 10.5f);
		Assert.Null(GameObject.Find("PowerEffect(Clone)"));
		Assert.Empty(PlayerLoop.exceptions);
	}

	// A boost button takes no second press for a second, while its mask clears from bottom to top.
	[Fact]
	public void ButtonWaitsASecondWhileItsMaskClears()
	{
		StartLevel(edit: saved => saved.propMaintainCount = 2);
		RectMaskEffect mask = Find("IconMask2").GetComponent<RectMaskEffect>();
		mask.maskType = 1;
		Click("InGameItem2");
		Click("InGameItem2");
		Assert.Equal(1, Status.savedProperties.propMaintainCount);
		PlayerLoop.Run(0.25f);
		Mesh mesh = mask.GetComponent<MeshFilter>().mesh;
		Assert.Equal(-0.25f, mesh.vertices[5].y, 2);
		Assert.Equal(0.5f, mesh.vertices[1].y);
		PlayerLoop.Run(0.5f);
		Assert.Equal(0.25f, mesh.vertices[0].y, 2);
		Assert.True(mask.renderer.enabled);
		PlayerLoop.Run(0.3f);
		Assert.False(mask.renderer.enabled);
		Assert.True(mesh.vertices.All(v => v.y == 0.5f));
		Click("InGameItem2");
		Assert.Equal(0, Status.savedProperties.propMaintainCount);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
