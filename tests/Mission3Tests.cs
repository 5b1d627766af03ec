// Mission 3 as the Player sets it up: the intro, the random path of platforms with its signs, the
// rotors the laser stops, the pressure plates, the wrong road's falling bridge, and the teleporters.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Loads mission_3 and plays it with faked triggers, controller hits and the mouse button. It reads
/// the tree of M3_Node forks found in the scene. Each fork has a right and a left road, and
/// CorrectRoad picks the right road when the first direct child is marked correct. Plate gives the
/// pressure-plate trigger on a road of Node0. Shoot holds the fire button 0.6 s before the bracer's
/// collider touches the rotor and for the given seconds after. Start skips the intro.
/// </summary>
public class Mission3Tests
{
	static int Points { get { return PlayerStats.getInstance().points; } }

	static GameObject Plate(string road) { return GameObject.Find("Node0/" + road + "_road/presure_plate/trigger_presure_plate"); }

	static M3_Node Node0 { get { return Game.Find<M3_Node>("Node0"); } }

	/// <summary>The road from a fork to its correct next platform.</summary>
	static string CorrectRoad(M3_Node fork) { return fork.directChildren[0].correct ? "right_road" : "left_road"; }

	/// <summary>Mission 3 in a new home with that many points, its intro seen before.</summary>
	static void Start(int points)
	{
		Game.NewHome();
		DataMissions.Instance.introM3 = true;
		PlayerStats.getInstance().points = points;
		Game.Load("mission_3");
		Host.Run(1f);
	}

	/// <summary>The boy fires the bracer at the rotor and keeps the button down that long.</summary>
	static void Shoot(GameObject rotor, float seconds)
	{
		Host.KeyDown(KeyCode.Mouse0);
		Host.Run(0.6f);
		Host.Trigger(GameObject.Find("Bracer/bracer_collider"), rotor);
		Host.Run(seconds);
		Host.KeyUp(KeyCode.Mouse0);
		Host.Run(0.1f);
	}

	[Fact]
	public void IntroPressurePlatesRotorAndBothTeleportersLoadMissionFour()
	{
		Game.NewHome();
		PlayerStats.getInstance().points = 20;
		Game.Load("mission_3");
		GameObject boy = Game.Hero("Boy"), girl = Game.Hero("Girl");
		Assert.False(InGameMenu.menuEnabled);
		Assert.NotNull(GameObject.Find("Bracer"));
		Assert.NotNull(girl.transform.Find("Bip01/Belt"));
		Host.Run(6f);
		Assert.Equal("v_m3_G0", girl.transform.Find("SoundVoices").audio.clip.name);
		Host.Run(6f);
		Assert.True(InGameMenu.menuEnabled);
		Assert.True(Game.Shows("Boy"));
		Assert.Same(boy, DataMissions.Instance.activCharacter);

		Host.Trigger(boy, Plate("right"));
		Host.Trigger(boy, Plate("left"));
		// The boy on both plates scores 15 only once, 20 to 35. The girl's step later adds her own
		// 15, giving 50.
		Assert.Equal(35, Points);
		// A body woken on the sinking plate is kinematic again when it leaves.
		GameObject stone = new GameObject("stone", typeof(BoxCollider), typeof(Rigidbody));
		stone.rigidbody.isKinematic = true;
		Host.TriggerStay(stone, Plate("left"));
		// The stay wakes a kinematic body on the plate, and the exit makes it kinematic again.
		Assert.False(stone.rigidbody.isKinematic);
		Host.TriggerExit(stone, Plate("left"));
		Assert.True(stone.rigidbody.isKinematic);
		GameObject rotor = GameObject.Find("Node0/right_road/rotor");
		Vector3 before = boy.transform.position;
		Host.ControllerHit(boy, rotor);
		Host.Run(0.6f);
		// A touch on the spinning rotor throws the boy more than 2.9 away. After six seconds of
		// laser the rotor is silent and a touch leaves him in place.
		Assert.True(Vector3.Distance(before, boy.transform.position) > 2.9f);
		Shoot(rotor, 6f);
		Assert.False(rotor.audio.isPlaying);
		before = boy.transform.position;
		Host.ControllerHit(boy, rotor);
		Host.Run(0.6f);
		Assert.True(before == boy.transform.position);

		Host.Press(KeyCode.Tab);
		Host.Run(0.2f);
		Host.Trigger(girl, Plate("right"));
		Assert.Equal(50, Points);

		Game.OnTeleporters(boy, girl);
		Host.Run(1.2f);
		Assert.Equal(8f, GameObject.Find("TeleporterTwo/light").light.intensity);
		Host.Run(1f);
		Assert.Equal("mission_4", Host.Scene);
		Assert.Equal(50, Points);
	}

	[Fact]
	public void TheWrongRoadsBridgeDropsAndTheFallReloadsWherePlatesScoreAgain()
	{
		Start(20);
		GameObject boy = Game.Hero("Boy");
		Host.Trigger(boy, Plate("right"));
		// Picks the invisible plate on the road of Node0 that is not the correct one.
		GameObject wrong = GameObject.Find("Node0/" + (CorrectRoad(Node0) == "right_road" ? "left_road" : "right_road") + "/bridge_plates/InvisiblePlate");
		Host.ControllerHit(boy, wrong);
		Assert.False(TP_Camera.Instance.enabled);
		// The touch turns off the camera and the collider of every bridge part. Within 0.6 s the
		// plate fades to half alpha.
		Assert.All(wrong.transform.parent.Cast<Transform>(), p => Assert.False(p.collider.enabled));
		Host.Run(0.6f);
		Assert.Equal(0.5f, wrong.renderer.material.color.a, 2);

		Host.Trigger(boy, GameObject.Find("Triggers/DeathPlatform"));
		Host.Run(2.2f);
		// The fall reloads the mission with the 20 points it was started with.
		Assert.Equal(20, Points);
		Assert.Equal("mission_3", Host.Scene);
		Assert.True(InGameMenu.menuEnabled);

		// Each load scores each hero once again, however often the mission is reloaded.
		for (int load = 0; load < 3; load++) {
			Host.Trigger(Game.Hero("Boy"), Plate("left"));
			Host.Trigger(Game.Hero("Girl"), Plate("left"));
			// After each reload each hero scores 15 once again, 20 to 50, and each fall resets the
			// points to 20.
			Assert.Equal(50, Points);
			Host.Trigger(Game.Hero("Boy"), GameObject.Find("Triggers/DeathPlatform"));
			Host.Run(2.2f);
			Assert.Equal(20, Points);
		}
	}

	[Fact]
	public void FourForksEachWithOneCorrectRoadItsSignsAndTheEndPlatformInPlaceOfTheLastNode()
	{
		Start(0);
		M3_Node fork = Node0;
		string[] pictures = new string[4];
		for (int i = 0; i < 4; i++) {
			// On each fork the correct road's sign is the fork's picture name plus 1 and the other
			// road's plus 0. Only the other road has the invisible plate, and the next fork sits
			// at the correct road's spawn. The fourth fork has no next node.
			string road = CorrectRoad(fork), other = road == "right_road" ? "left_road" : "right_road";
			M3_Node next = fork.directChildren[road == "right_road" ? 0 : 1];
			Assert.False(fork.directChildren[road == "right_road" ? 1 : 0].correct);
			string picture = fork.transform.Find("picture").renderer.material.mainTexture.name;
			Assert.Equal(picture + "1", fork.transform.Find(road + "/Text_field").renderer.material.mainTexture.name);
			Assert.Equal(picture + "0", fork.transform.Find(other + "/Text_field").renderer.material.mainTexture.name);
			Assert.NotNull(fork.transform.Find(other + "/bridge_plates/InvisiblePlate"));
			Assert.NotNull(fork.transform.Find(road + "/bridge_plates/plate_4"));
			Assert.NotNull(fork.transform.Find(road + "/presure_plate/trigger_presure_plate").GetComponent<M3_PresurePlate>());
			pictures[i] = picture;
			if (i == 3) Assert.True(next == null);
			else {
				Assert.True(next.transform.position == fork.transform.Find(road + "/spawn").position);
				fork = next;
			}
		}
		Assert.Equal(4, pictures.Distinct().Count());
		Assert.All(pictures, p => Assert.Matches("^m3_[0-9]$", p));

		// The path and the other road of each fork stay; the last correct node makes room for the end.
		Assert.Equal(8, GameObject.FindGameObjectsWithTag("Node").Length);
		Assert.Equal(16, GameObject.FindObjectsOfType<M3_LaserPropeller>().Length);
		Vector3 last = fork.transform.Find(CorrectRoad(fork) + "/spawn").position;
		// The end platform stands where the last fork's correct road would spawn a node.
		Assert.True(last == GameObject.Find("M3_end_platfrom").transform.position);
	}

	[Fact]
	public void TheLaserSlowsARotorWhileHeldItStopsOnlyWhenSpentAndStartsAgainAfterTenSeconds()
	{
		Start(0);
		GameObject rotor = GameObject.Find("Node0/left_road/rotor");
		M3_LaserPropeller propeller = rotor.GetComponent<M3_LaserPropeller>();
		Shoot(rotor, 2f);
		// Two seconds of laser lower MAX_SpeedRotation to 300..340. A second off raises it to
		// 330..370 while the rotor keeps its sound and a convex collider.
		Assert.InRange(propeller.MAX_SpeedRotation, 300f, 340f);
		Host.Run(1f);
		Assert.InRange(propeller.MAX_SpeedRotation, 330f, 370f);
		Assert.True(rotor.audio.isPlaying);
		Assert.True(rotor.GetComponent<MeshCollider>().convex);

		Shoot(rotor, 5f);
		// Five more seconds spend it: speed 0, layer 2, a non-convex collider and a fixed
		// rotation. About ten seconds later the layer, collider and sound return and the speed
		// starts again low, 1 to 31.
		Assert.Equal(0f, propeller.MAX_SpeedRotation);
		Assert.Equal(2, rotor.layer);
		Assert.False(rotor.GetComponent<MeshCollider>().convex);
		Quaternion stopped = rotor.transform.rotation;
		Host.Run(5f);
		Assert.True(stopped == rotor.transform.rotation);
		Host.Run(5.5f);
		Assert.Equal(0, rotor.layer);
		Assert.True(rotor.GetComponent<MeshCollider>().convex);
		Assert.True(rotor.audio.isPlaying);
		Assert.InRange(propeller.MAX_SpeedRotation, 1f, 31f);
	}

	[Fact]
	public void APressurePlateSinksWhileStoodOnAsFarAsItsRoadAllows()
	{
		Start(0);
		GameObject boy = Game.Hero("Boy");
		foreach (string road in new[] { "right", "left" }) {
			// After 150 frames on each plate the right plate sinks to -2 and the left only to
			// -1.3, each as far as its road allows. TriggerStay alone scores nothing.
			for (int i = 0; i < 150; i++) {
				Host.TriggerStay(boy, Plate(road));
				Host.Frame();
			}
		}
		Assert.Equal(-2f, Plate("right").transform.parent.localPosition.y, 1);
		Assert.Equal(-1.3f, Plate("left").transform.parent.localPosition.y, 1);
		Assert.Equal(0, Points);
	}
}
