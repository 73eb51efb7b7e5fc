using UnityEngine;
using Xunit;

public class LevelStartTests : LevelScene
{
	// The truck teleports in as the countdown starts and waits for it; then the HUD shows life,
	// coins, XP, time and the level name, the clock runs, keys and HUD buttons drive the wheels, and the
	// camera follows the truck.
	[Fact]
	public void CountdownThenTheHudAndTheTruckDrives()
	{
		BootToTitle(saved => saved.coinsGlobal = 40);
		OpenLevel(0, 0, 0, play: false);
		Frames(1);
		SkinnedMeshRenderer body = Find("Body_Transformation00").GetComponentInChildren<SkinnedMeshRenderer>();
		Assert.False(body.enabled);
		Until(() => GameObject.Find("TimeCounter(Clone)") != null, "the countdown");
		Assert.True(body.enabled);
		Assert.False(Truck.rigidbody.isKinematic);
		PlayerLoop.Run(1);
		Assert.True(LevelController.stopCar);
		Assert.Equal(120, Level.GetTimeManager().GetFloatTime());

		RunToPlay();
		Assert.Equal("100", Text("HealthText"));
		Assert.Equal("40", Text("CoinsText"));
		Assert.Equal("0", Text("XPText"));
		Assert.Equal("Pack1_World1_Level1", Text("LevelNameText"));
		PlayerLoop.Run(2);
		Assert.Equal("01:58", Text("TimeText"));

		Input.SetKey(KeyCode.UpArrow, true);
		Frames(2);
		foreach (string side in Sides) Assert.Equal(150, WheelCollider(side).motorTorque);
		Input.SetKey(KeyCode.UpArrow, false);
		Press("BrakeButton_InGameInterface");
		Frames(2);
		Assert.Equal(-150, WheelCollider("RL").motorTorque);

		Truck.transform.position += new Vector3(0, 0, 50);
		PlayerLoop.Run(2);
		Assert.Equal(Truck.transform.position.z + 6, Find("MainCameraHolder").transform.position.z, 0);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The boost raises torque; going forward, down brakes; at the top speed up adds nothing; a held car
	// brakes whatever the keys say; left lifts the nose.
	[Fact]
	public void WheelsFollowSpeedBoostAndHold()
	{
		StartLevel();
		UserInput input = Level.GetPlayerInputController().GetInput();
		Rigidbody rigidbody = Truck.rigidbody;
		WheelCollider wheel = WheelCollider("FL");

		input.up = true;
		ItemManager.speedRate = 1.2f;
		Frames(1);
		Assert.Equal(180, wheel.motorTorque, 3);
		ItemManager.speedRate = 1;
		rigidbody.velocity = new Vector3(0, 0, 100 / 3.6f);
		Frames(1);
		Assert.Equal(0, wheel.motorTorque);

		input.up = false;
		input.down = true;
		rigidbody.velocity = new Vector3(0, 0, 10);
		Frames(1);
		Assert.Equal(150, wheel.brakeTorque);
		Assert.Equal(36, WheelCar.carVelocity, 3);

		input.down = false;
		input.left = true;
		Frames(1);
		Assert.True(rigidbody.angularVelocity.x < 0);

		input.up = true;
		LevelController.stopCar = true;
		Frames(1);
		Assert.Equal(0, wheel.motorTorque);
		Assert.Equal(150, wheel.brakeTorque);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The level clock: down from the start time, stopping at 0; added time; pause; up from 0.
	[Fact]
	public void TimerCountsDownOrUp()
	{
		TimeManager timer = new GameObject("Clock").AddComponent<TimeManager>();
		timer.StartTimer(5);
		timer.SetPositiveOrNegativeCounter(false);
		PlayerLoop.Run(2);
		Assert.Equal(3, timer.GetFloatTime(), 1);
		PlayerLoop.Run(5);
		Assert.Equal(0, timer.GetFloatTime());
		timer.UpdateTime(10);
		timer.PauseTimer();
		PlayerLoop.Run(2);
		Assert.Equal("00:10", timer.GetFormatedTime());

		timer.SetPositiveOrNegativeCounter(true);
		timer.ResumeTimer();
		PlayerLoop.Run(2);
		Assert.Equal(2, timer.GetFloatTime(), 1);
	}

	[Theory]
	[InlineData(0, "00:00")]
	[InlineData(59.2f, "01:00")]
	[InlineData(125, "02:05")]
	[InlineData(-3, "00:00")]
	public void FormatTimeShowsMinutesAndSeconds(float seconds, string shown)
	{
		Assert.Equal(shown, TimeManager.FormatTime(seconds));
	}
}
