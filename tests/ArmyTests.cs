/*
 * Builds the city scene with an army mission generator, a convoy chain of three waypoints, one
 * civil vehicle and the player helicopter armed with a rocket launcher, then adds convoy vehicles,
 * choppers and tanks as bots and steps frames with Host.Frame to check what the game code does.
 * Army must run first in every test, because Vehicle appends to the generator's CorovanVehicles
 * and the tests read the player, gun and heli fields it fills. Bots are created inactive so that
 * each helper can set their fields before the components wake, and they are switched on last. The
 * tests cover rocket firing and reloading, auto-aim, tank vision and states, convoy following,
 * vehicle death, damage and map flags.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Xunit;

public class ArmyTests : CityScene {

	/// <summary>
	/// Filled by Army; Vehicle and the convoy tests use its CorovanVehicles, ConvoyPointsChain and
	/// VehicleCivil.
	/// </summary>
	ArmyMissionsGenerator army;
	/// <summary>
	/// Stats added to the scene's helicopter, with Max_HP 100, so the player can take damage.
	/// </summary>
	Stats player;
	Shooting gun;

	/// <summary>
	/// Builds the scene with the given mission type, Convoy by default, and runs its first frame
	/// through City.
	/// </summary>
	void Army(ArmyMissionsGenerator.ArmyMissionType type = ArmyMissionsGenerator.ArmyMissionType.Convoy){
		City(root => {
			Camera cam = Scenes.Add<Camera>("MainCamera", root);
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 5, -10);
			army = Scenes.Add<ArmyMissionsGenerator>("Army", root);
			army.CurrentMissionType = type;
			// Waypoint i sits at z = 100 × (i + 1), so the chain is at z 100, 200 and 300 on the x
			// = 0 line.
			army.ConvoyPointsChain = new Transform[3];
			for(int i=0;i<3;i++){
				army.ConvoyPointsChain[i] = Scenes.Obj("Waypoint" + i, root).transform;
				army.ConvoyPointsChain[i].position = new Vector3(0, 0, 100 * (i + 1));
			}
			army.ChainLength = 3;
			army.CorovanVehicles = new List<Transform>();
			// No choppers by default; the auto-aim test replaces this array with its own chopper.
			army.VehicleChoppers = new GameObject[0];
			// The single civil vehicle at (50, 0, 50) is what a Convoy-state tank escorts and what
			// the map's green flag tracks.
			army.VehicleCivil = new GameObject[] { Scenes.Obj("Civil", root) };
			army.VehicleCivil[0].transform.position = new Vector3(50, 0, 50);
			// The helicopter is put on layer 8, and the gun's NotPlayer mask has every bit set
			// except bit 8.
			GameObject heli = root.FindChild("Helicopter").gameObject;
			heli.layer = 8;
			player = heli.AddComponent<Stats>();
			player.Max_HP = 100;
			gun = Arm(heli);
			gun.NotPlayer = ~(1 << 8);
			gun.aimingPoint = Scenes.Obj("Crosshair", root);
			gun.aimingPoint.transform.position = new Vector3(0, 5, 10);
		});
		// heli is assigned by City only after the scene's first frame, so this must follow the
		// City call and cannot go inside the callback.
		heli.OnTheHelipad = true;
	}

	/// <summary>
	/// Arms an object with three rockets and two rocket sources, the second one unit to the right
	/// in local space; both the player and the tanks use it.
	/// </summary>
	static Shooting Arm(GameObject owner){
		Shooting s = owner.AddComponent<Shooting>();
		s.RocketPrefab = Host.Prefab("Rocket");
		// Putting Missile on the prefab lets Rockets count fired rockets with
		// FindObjectsOfType<Missile>.
		s.RocketPrefab.AddComponent<Missile>();
		s.RocketSources = new GameObject[] { Scenes.Obj("Source0", owner.transform), Scenes.Obj("Source1", owner.transform) };
		s.RocketSources[1].transform.localPosition = Vector3.right;
		s.MaxAmmo = 3;
		return s;
	}

	/// <summary>An inactive bot with its agent, collider and stats; the caller sets it up and turns it on.</summary>
	static T Bot<T>(string name, Vector3 position, ArmyBot.BotType type = ArmyBot.BotType.Ground) where T : ArmyBot {
		GameObject go = Scenes.Obj(name, null, false);
		go.transform.position = position;
		go.AddComponent<NavMeshAgent>();
		go.AddComponent<Collider>().radius = 2;
		go.AddComponent<Stats>().Max_HP = 100;
		T bot = go.AddComponent<T>();
		bot.botType = type;
		return bot;
	}

	/// <summary>
	/// The vehicle is added to CorovanVehicles before it is switched on, so the order of Vehicle
	/// calls is the convoy order that UpdateCorovanIndexes turns into avoidance priorities.
	/// </summary>
	ConvoyBot Vehicle(string name, Vector3 position){
		ConvoyBot v = Bot<ConvoyBot>(name, position);
		army.CorovanVehicles.Add(v.transform);
		v.gameObject.SetActive(true);
		return v;
	}

	/// <summary>
	/// The tank looks from its own transform; a tower yaw of 180 at z = 60 faces back toward the
	/// origin, and a yaw of 0 faces away from it.
	/// </summary>
	TankBot Tank(Vector3 position, float towerYaw, TankBot.State state = TankBot.State.ChaoticMove){
		TankBot tank = Bot<TankBot>("Tank", position);
		tank.VisionPoint = tank.transform;
		tank.HasTower = true;
		tank.Tower = Scenes.Obj("Tower", tank.transform).transform;
		tank.Tower.eulerAngles = new Vector3(0, towerYaw, 0);
		tank.state = tank.InitiateState = state;
		// A NotPlayer mask of -1 has all bits set, unlike the player's gun, which leaves out layer
		// 8.
		Arm(tank.gameObject).NotPlayer = -1;
		tank.gameObject.SetActive(true);
		return tank;
	}

	static int Rockets(){
		return Object.FindObjectsOfType<Missile>().Length;
	}

	[Fact]
	public void RocketsSnapToTheConvoyCoolDownAndReload(){
		Army();
		Transform target = Vehicle("Truck", new Vector3(1, 5, 100)).transform;
		UI_Rockets ui = Inactive<UI_Rockets>("Rockets");
		ui.Fill = ui.gameObject.AddComponent<Image>();
		ui.RocketsAmount = ui.gameObject.AddComponent<Text>();
		ui.gameObject.SetActive(true);
		// One frame lets the rocket UI and the gun wake before the first shot.
		Host.Frame();
		gun.BTN_Shoot();
		// A second shot in the same frame adds no rocket, as the count of 1 below shows.
		gun.BTN_Shoot();
		Missile rocket = Object.FindObjectOfType<Missile>();
		Assert.Equal(1, Rockets());
		Assert.Equal(10, rocket.Damage);
		Assert.Same(target, gun.AutoAimTarget);
		// A dot product above 0.9999 means the rocket points almost exactly at the truck, which is
		// 1 unit to the side at z = 100.
		Assert.True(Vector3.Dot(rocket.transform.forward, (target.position - heli.transform.position).normalized) > 0.9999f);
		// Eleven frames are enough for the next shot to fire; the auto-aim test waits the same
		// amount.
		Host.Frame(11);
		gun.BTN_Shoot();
		Host.Frame();
		Assert.Equal("1", ui.RocketsAmount.text);
		// Two of three rockets fired leaves "1" and a fill of 1/3.
		Assert.Equal(1 / 3f, ui.Fill.fillAmount, 3);
		Host.Frame(10);
		gun.BTN_Shoot();
		// The third rocket empties the three-round magazine, so Charged turns false and the next
		// BTN_Shoot adds nothing.
		Assert.Equal(3, Rockets());
		Assert.False(gun.Charged);
		Host.Frame(10);
		// Ten frames into the reload the bar is about half full, so this checks only one decimal
		// place.
		Assert.Equal(0.5f, ui.Fill.fillAmount, 1);
		gun.BTN_Shoot();
		Assert.Equal(3, Rockets());
		Host.Frame(21);
		Assert.True(gun.Charged && gun.ReadyToShoot);
		Assert.Equal("3", ui.RocketsAmount.text);
		ui.BTN_Recharge();
		// BTN_Recharge clears both flags, even with a full magazine.
		Assert.False(gun.Charged || gun.ReadyToShoot);
	}

	/// <summary>
	/// The truck is 30 units to the side, outside the narrow aim angle, and the chopper is straight
	/// ahead. A chopper at 0 HP leaves no target, and the same chopper at 1 HP is picked up.
	/// </summary>
	[Fact]
	public void AutoAimNeedsANarrowAngleAndALiveChopperAndSourcesCycle(){
		Army();
		Vehicle("Truck", new Vector3(30, 5, 100));
		ArmyBot chopper = Bot<ConvoyBot>("Chopper", new Vector3(0, 5, 100), ArmyBot.BotType.Helicopter);
		chopper.Helicopter = chopper.transform;
		chopper.gameObject.SetActive(true);
		army.VehicleChoppers = new GameObject[] { chopper.gameObject };
		Host.Frame();
		chopper.GetComponent<Stats>().HP = 0;
		gun.BTN_Shoot();
		Assert.Null(gun.AutoAimTarget);
		chopper.GetComponent<Stats>().HP = 1;
		gun.FindTargetForAutoAim();
		Assert.Same(chopper.transform, gun.AutoAimTarget);

		// The ammo limit is raised before two more shots are fired after the first.
		gun.MaxAmmo = 5;
		for(int i=0;i<2;i++){ Host.Frame(11); gun.ShootOneRocket(Quaternion.identity); }
		Host.Frame();
		// The second rocket comes from source 1 and the third from source 0, so the sources take
		// turns.
		Missile[] rockets = Object.FindObjectsOfType<Missile>();
		Assert.Equal(gun.RocketSources[1].transform.position, rockets[1].transform.position);
		Assert.Equal(gun.RocketSources[0].transform.position, rockets[2].transform.position);
	}

	/// <summary>
	/// The tank at z = 60 facing back sees the helicopter and fires one rocket within two frames.
	/// The tank at z = -60 facing away moves to a better position: a point 100 units out along the
	/// line from (0, tower height, 0) through the tank, which is z = -100 if the tower is at the
	/// tank's height.
	/// </summary>
	[Fact]
	public void TankFiresAtThePlayerItSeesOrMovesToABetterPosition(){
		Army();
		TankBot tank = Tank(new Vector3(0, 5, 60), 180);
		Host.Frame(2);
		Assert.Equal(TankBot.canSeePlayer.CanSee, tank.seePlayer);
		Assert.Equal(1, Rockets());

		TankBot away = Tank(new Vector3(0, 5, -60), 180);
		Host.Frame(2);
		Assert.Equal(TankBot.State.MoveToBetterPosition, away.state);
		Vector3 ground = new Vector3(0, away.Tower.position.y, 0);
		Vector3 expected = ground + (away.transform.position - ground).normalized * 100;
		Assert.Equal(expected.z, away.GetComponent<NavMeshAgent>().destination.z, 3);
	}

	/// <summary>
	/// A wall of radius 15 at z = 30 blocks the view from z = 60, so the tank never sees the player
	/// and keeps moving at random. It sees the player once the wall is gone, and when the wall is
	/// back and it has reached its spot it stays. It is still staying 500 frames later and moves at
	/// random again within 502. A Convoy-state tank goes to the civil vehicle's position plus an
	/// offset of at least 15.49.
	/// </summary>
	[Fact]
	public void TankVisionAndStatesFollowTheirRules(){
		Army();
		TankBot tank = Tank(new Vector3(0, 5, 60), 0, TankBot.State.ChaoticMove);
		Collider wall = Scenes.Obj("Wall", null).AddComponent<Collider>();
		wall.radius = 15;
		wall.transform.position = new Vector3(0, 5, 30);
		Host.Frame(2);
		Assert.Equal(TankBot.canSeePlayer.NeverSaw, tank.seePlayer);
		NavMeshAgent agent = tank.GetComponent<NavMeshAgent>();
		Assert.True(agent.remainingDistance >= 5);
		wall.gameObject.SetActive(false);
		Host.Frame();
		Assert.Equal(TankBot.canSeePlayer.CanSee, tank.seePlayer);
		Assert.Equal(TankBot.State.MoveToBetterPosition, tank.state);
		wall.gameObject.SetActive(true);
		// Setting the destination to the tank's own position makes its move end at once.
		agent.SetDestination(tank.transform.position);
		Host.Frame();
		Assert.Equal(TankBot.canSeePlayer.SawBefore, tank.seePlayer);
		Assert.Equal(TankBot.State.Stay, tank.state);
		Host.Frame(499);
		Assert.Equal(TankBot.State.Stay, tank.state);
		Host.Frame(2);
		Assert.Equal(TankBot.State.ChaoticMove, tank.state);

		TankBot escort = Tank(new Vector3(200, 5, 0), 0, TankBot.State.Convoy);
		Host.Frame(2);
		Assert.True(escort.ConvoyVectorOffset.magnitude >= 15.49f);
		Assert.Equal(army.VehicleCivil[0].transform.position + escort.ConvoyVectorOffset, escort.GetComponent<NavMeshAgent>().destination);
	}

	/// <summary>
	/// The lead starts at z = 95, just short of the first waypoint at z = 100, so its target is
	/// already chain[1]. Moving it to z = 195 and then z = 295 passes chain[1] and chain[2], and it
	/// wraps back to chain[0] at (0, 0, 100). Each vehicle behind steers to the current position of
	/// the one ahead of it.
	/// </summary>
	[Fact]
	public void LinearConvoyFollowsTheVehicleAheadAndTheLeadLoopsTheChain(){
		Army(ArmyMissionsGenerator.ArmyMissionType.LinearConvoy);
		ConvoyBot lead = Vehicle("Lead", new Vector3(0, 0, 95));
		ConvoyBot second = Vehicle("Second", new Vector3(0, 0, 80));
		TankBot tank = Tank(new Vector3(200, 5, 200), 0, TankBot.State.Follow);
		army.CorovanVehicles.Add(tank.transform);
		army.UpdateCorovanIndexes();
		// Priorities follow list order: lead 1, second 2, tank 3.
		Assert.Equal(new[] { 1, 2, 3 }, army.CorovanVehicles.ConvertAll(v => v.GetComponent<NavMeshAgent>().avoidancePriority));
		Host.Frame(2);
		Assert.Equal(second.transform.position, tank.GetComponent<NavMeshAgent>().destination);
		Assert.Equal(lead.transform.position, second.GetComponent<NavMeshAgent>().destination);
		Assert.Same(army.ConvoyPointsChain[1], lead.CurrentTarget);
		lead.transform.position = new Vector3(0, 0, 195);
		Host.Frame();
		lead.transform.position = new Vector3(0, 0, 295);
		Host.Frame();
		Assert.Same(army.ConvoyPointsChain[0], lead.CurrentTarget);
		Assert.Equal(new Vector3(0, 0, 100), lead.GetComponent<NavMeshAgent>().destination);
	}

	/// <summary>
	/// A hit of 200 against 100 HP kills the truck. It leaves CorovanVehicles, the next vehicle
	/// moves up to priority 1, and the dead truck's script is disabled, its agent is set to
	/// priority 50 and speed 0, and the mission reward becomes 50. A second lethal hit on the same
	/// wreck pays nothing more.
	/// </summary>
	[Fact]
	public void DeadVehicleLeavesTheConvoyStopsAndPays(){
		Army();
		ConvoyBot truck = Vehicle("Truck", new Vector3(0, 0, 100));
		ConvoyBot next = Vehicle("Next", new Vector3(0, 0, 90));
		army.UpdateCorovanIndexes();
		Host.Frame();
		truck.GetComponent<Stats>().ChangeHP(-200);
		Assert.Equal(new List<Transform> { next.transform }, army.CorovanVehicles);
		Assert.Equal(1, next.GetComponent<NavMeshAgent>().avoidancePriority);
		Assert.True(truck.GetComponent<Stats>().isDead);
		Assert.False(truck.enabled);
		NavMeshAgent agent = truck.GetComponent<NavMeshAgent>();
		Assert.Equal(50, agent.avoidancePriority);
		Assert.Equal(0, agent.speed);
		Assert.Equal(50, menu.RewardForMission);
		truck.GetComponent<Stats>().ChangeHP(-200);
		Assert.Equal(50, menu.RewardForMission);
	}

	/// <summary>
	/// Damage to a part marked isChopperBot goes to its RealStats. A hit of 50 leaves between 40
	/// and 60 HP, so the amount varies. A change of 0 at 0 HP does not kill, but a change of -1
	/// does; the chopper script stays enabled while its agent is turned off.
	/// </summary>
	[Fact]
	public void DamageRulesForPartsChoppersAndThePlayer(){
		Army();
		ArmyBot chopper = Bot<ConvoyBot>("Chopper", new Vector3(0, 5, 100), ArmyBot.BotType.Helicopter);
		Stats part = Scenes.Obj("Rotor", chopper.transform).AddComponent<Stats>();
		part.isChopperBot = true;
		part.RealStats = chopper.GetComponent<Stats>();
		chopper.gameObject.SetActive(true);
		UI_HP_Bar bar = Inactive<UI_HP_Bar>("HP");
		bar.Fill = bar.gameObject.AddComponent<Image>();
		bar.Amount = Scenes.Add<Text>("Amount", bar.transform);
		bar.MaxAmount = Scenes.Add<Text>("Max", bar.transform);
		bar.gameObject.SetActive(true);
		Host.Frame();
		part.ChangeHP(-50);
		Assert.InRange(part.RealStats.HP, 40, 60);
		part.RealStats.HP = 0;
		part.ChangeHP(0);
		Assert.False(part.RealStats.isDead);
		part.ChangeHP(-1);
		Assert.True(part.RealStats.isDead && chopper.enabled);
		Assert.False(chopper.GetComponent<NavMeshAgent>().enabled);

		// HitMe damages the player on the next frame; the HP bar shows the whole HP, a fill of
		// HP/100 and "/100", and the dead screen is active two frames later.
		player.HitMe = true;
		Host.Frame();
		Assert.InRange(player.HP, 40, 60);
		Assert.Equal(((int)player.HP).ToString(), bar.Amount.text);
		Assert.Equal(player.HP / 100, bar.Fill.fillAmount, 3);
		Assert.Equal("/100", bar.MaxAmount.text);
		Host.Frame(2);
		Assert.True(menu.DeadScreen.activeSelf);
	}

	/// <summary>
	/// The map is 500 by 500 and both limits run from 0 to 1000, a scale of 0.5. The green flag at
	/// world (50, 50) gives x = 50 × 0.5 = 25 and y = 50 × 0.5 - 500 = -475. The red flag at (250,
	/// 1000) gives x = 125 and y = 0.
	/// </summary>
	[Fact]
	public void MapPutsTheFlagsWithinItsLimits(){
		Army();
		UI_Map map = Inactive<UI_Map>("Map");
		map.Map = (RectTransform)Scenes.Obj("Image", null, true, true).transform;
		map.Map.sizeDelta = new Vector2(500, 500);
		map.GreenFlagPoint = (RectTransform)Scenes.Obj("Green", null, true, true).transform;
		map.RedFlagPoint = (RectTransform)Scenes.Obj("Red", null, true, true).transform;
		map.Limits_X = new float[] { 0, 1000 };
		map.Limits_Y = new float[] { 0, 1000 };
		map.GreenFlag = army.VehicleCivil[0];
		map.RedFlag = Scenes.Obj("Fire", null);
		map.RedFlag.transform.position = new Vector3(250, 0, 1000);
		map.gameObject.SetActive(true);
		Host.Frame();
		Assert.Equal(25, map.GreenFlagPoint.anchoredPosition.x, 3);
		Assert.Equal(-475, map.GreenFlagPoint.anchoredPosition.y, 3);
		Assert.Equal(new Vector2(125, 0), map.RedFlagPoint.anchoredPosition);
	}
}
