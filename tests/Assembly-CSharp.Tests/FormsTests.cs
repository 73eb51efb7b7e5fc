using System.Linq;
using UnityEngine;
using Xunit;

public class FormsTests : LevelScene
{
	public FormsTests()
	{
		// The gun's shot: a disabled Bullet that each shot's clone enables.
		Prefab("Bullet/BulletPosition").AddComponent<Bullet>().enabled = false;
	}

	// A breakable crate the gun's finder meets, and a wall the drill meets.
	static GameObject Crate(float z) { return Thing("Crate", "DynamicObject", z, typeof(DynamicObject), typeof(Explosion)); }
	static GameObject Wall(float z) { return Thing("Wall", "DynamicObjectWall", z, typeof(Animator), typeof(DynamicObjectWall), typeof(AnimationTriggerWall)); }

	// A number key, then the forms' animations until the new body has unfolded.
	static void TransformWith(KeyCode key, int form)
	{
		Input.SetKey(key, true);
		Frames(1);
		Input.SetKey(key, false);
		Until(() => Unfolded(form), "form " + form);
	}

	// A transform box signals the gun button; the button turns the truck into the gun truck, which
	// locks on a crate and shoots it to pieces; key 3 gives the drill, which wears a wall down; key 4 the
	// helicopter, which lifts off and climbs on fire; key 1 the truck again.
	[Fact]
	public void FormsFromButtonsAndKeysDoTheirWork()
	{
		StartLevel();
		GameObject gunButton = Find("GunButton");
		SendTrigger(Find("GunBox"));
		Frames(10);
		Assert.True(gunButton.GetComponent<ScaleTransformButton>().enabled);
		Assert.NotEqual(Vector3.one, gunButton.transform.localScale);
		Assert.False(Find("DrillButton").GetComponent<ScaleTransformButton>().enabled);

		Buttons.TriggerButtonDownEvent(gunButton);
		Until(() => Unfolded(1), "the gun unfolded");
		FireTruck gun = Truck.GetComponent<FireTruck>();
		Assert.True(gun.enabled);
		Assert.Equal("TruckButton", gunButton.name);
		Assert.Equal(Vector3.one, gunButton.transform.localScale);
		Assert.True(Find("FindTargetGun").activeSelf);

		GameObject crate = Crate(30);
		Frames(1);
		SendTrigger(crate, "OnTriggerStay");
		Assert.Equal(crate.transform, FireTruck.objectForHit);
		Input.SetKey(KeyCode.Space, true);
		Until(() =>
		{
			Bullet shot = (Bullet)Object.FindObjectsOfType(typeof(Bullet)).LastOrDefault();
			if (shot != null && crate) shot.SendMessage("OnTriggerEnter", crate.collider);
			return !crate;
		}, "the crate shot down");
		Input.SetKey(KeyCode.Space, false);
		Assert.Null(FireTruck.objectForHit);
		Assert.NotNull(GameObject.Find("Explosion_Fire(Clone)"));

		TransformWith(KeyCode.Alpha3, 2);
		Assert.True(Truck.GetComponent<Drill>().enabled);
		GameObject wall = Wall(40);
		SendTrigger(wall, "OnTriggerStay");
		Frames(10);
		Assert.Empty(wall.GetComponent<Animator>().triggers);
		Until(() => wall.GetComponent<Animator>().triggers.Contains("DestroyWall"), "the wall worn down");
		Assert.False(wall.collider.enabled);
		Assert.False(Drill.wallFound);
		Until(() => !wall, "the wall gone");

		TransformWith(KeyCode.Alpha4, 3);
		Chopper chopper = Truck.GetComponent<Chopper>();
		Assert.True(chopper.enabled);
		Until(() => Truck.rigidbody.velocity.y > 0, "the lift-off");
		Input.SetKey(KeyCode.Space, true);
		Frames(2);
		Assert.Equal(5, Truck.rigidbody.drag);
		Input.SetKey(KeyCode.Space, false);
		Frames(2);
		Assert.Equal(2, Truck.rigidbody.drag);

		TransformWith(KeyCode.Alpha1, 0);
		Assert.True(Truck.GetComponent<Truck>().enabled);
		Assert.False(chopper.enabled);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// The gun's fire direction not in the scene yet when the gun truck starts: it waits for it, then shoots.
	[Fact]
	public void GunWaitsForItsFireDirection()
	{
		StartLevel();
		GameObject direction = Truck.transform.Find("Body/Body_Transformation01/SecondPointDirection").gameObject;
		direction.SetActive(false);
		SendTrigger(Find("GunBox"));
		Frames(1);
		Buttons.TriggerButtonDownEvent(Find("GunButton"));
		Until(() => Truck.GetComponent<FireTruck>() != null && Truck.GetComponent<FireTruck>().enabled, "the gun truck's start");
		Frames(3);
		direction.SetActive(true);
		Until(() => Unfolded(1), "the gun unfolded");
		SendTrigger(Crate(30), "OnTriggerStay");
		Input.SetKey(KeyCode.Space, true);
		Until(() => Object.FindObjectsOfType(typeof(Bullet)).Length > 1, "a shot");
		Input.SetKey(KeyCode.Space, false);
		Assert.Empty(PlayerLoop.exceptions);
	}

	// A crate's and a wall's life by the level's pack and world: the wall stands half a point short of it.
	[Theory]
	[InlineData(0, 0, 25, 20)]
	[InlineData(0, 2, 50, 20)]
	[InlineData(1, 1, 100, 60)]
	[InlineData(2, 0, 400, 150)]
	[InlineData(4, 1, 1600, 240)]
	public void CrateAndWallLifeFollowThePack(int pack, int world, int crateLife, float wallLife)
	{
		BootToTitle();
		OpenLevel(pack, world, 0, play: false);
		GameObject crate = Crate(30);
		GameObject wall = Wall(40);
		Frames(1);
		Assert.Equal(crateLife, crate.GetComponent<DynamicObject>().objectLife);
		wall.GetComponent<DynamicObjectWall>().ObjectHit(wallLife - 0.5f);
		Assert.Empty(wall.GetComponent<Animator>().triggers);
		wall.GetComponent<DynamicObjectWall>().ObjectHit(0.5f);
		Assert.Equal(new[] { "DestroyWall" }, wall.GetComponent<Animator>().triggers);
		Assert.Empty(PlayerLoop.exceptions);
	}
}
