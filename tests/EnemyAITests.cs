using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyAITests : EngineTest
{
	/// <summary>Level 1-0's GameControl running, with its own waves held back.</summary>
	static GameControl QuietStage()
	{
		GameControl gc = StartStage(1, 0);
		PlayUntil(() => gc.gameStatus == GameControlBase.GAME_STATUS_RUN);
		// Disabling it stops its Update, because PlayFrame sends Update only to enabled
		// behaviours, so the stage spawns nothing more; the object stays live and its counters are
		// still read.
		gc.enabled = false;
		return gc;
	}

	/// <summary>An NPC of the profile spawned on the point as setNpcAI spawns it.</summary>
	static T Spawn<T>(MODEL model, int profile, int variant, int point, string animation) where T : AI_Base
	{
		// The Resources prefab is cloned into the scene; if it is active, its own scripts wake
		// here, before the AI script exists.
		var go = (GameObject)Object.Instantiate(Resources.Load("Prefab/npc/" + model));
		// Deactivating the copy stops AddComponent from calling Awake or OnEnable on the AI, so
		// all the setters below have run before the script first wakes.
		go.SetActive(false);
		var ai = (T)go.AddComponent(typeof(T));
		ai.setProfile(LevelData.getNpcProfileData(profile));
		ai.setAIData(variant);
		ai.setWayPoint(point);
		ai.setWaveAttackHostageWeight(1);
		// The animation class is added by name; StandIn.FindType throws ArgumentException when no
		// loaded assembly has it.
		go.AddComponent(animation);
		// Reactivation wakes each behaviour in component order, the AI before the animation, and
		// sends OnEnable; Start follows on the next played frame.
		go.SetActive(true);
		return ai;
	}

	static List<T> Watch<T>(System.Func<T> value, System.Func<bool> until, int maxFrames = 3000)
	{
		var seen = new List<T>();
		for (int i = 0; i < maxFrames && !until(); i++)
		{
			StandIn.PlayFrame();
			if (seen.Count == 0 || !Equals(seen[seen.Count - 1], value())) seen.Add(value());
		}
		// If the frames run out, the test fails here instead of returning a partial sequence.
		Assert.True(until());
		return seen;
	}

	[Fact]
	public void Helicopter_flies_in_fires_its_volleys_roams_for_its_loops_flies_out_and_escapes()
	{
		GameControl gc = QuietStage();
		int left = gc.LeftNpcCount;
		var heli = Spawn<AI_HELICOPTER_MOVING>(MODEL.helicopter_01, 1, 0, 500, "AIAnimation_Helicopter");
		var animation = heli.GetComponent<AIAnimation>();

		// Once the helicopter is destroyed its implicit bool is false and the getter yields DIE.
		// The final DIE may therefore come from this fallback on the frame the helicopter
		// vanished.
		var paths = Watch(() => heli ? heli.pathTypeIndex : AI_HELICOPTER_BASE.PathType.DIE, () => !heli);

		Assert.Equal(new[] { AI_HELICOPTER_BASE.PathType.MOVE_IN, AI_HELICOPTER_BASE.PathType.MOVE_AROUND, AI_HELICOPTER_BASE.PathType.MOVE_OUT, AI_HELICOPTER_BASE.PathType.DIE }, paths);
		Assert.Equal(2 * 2 * 2, animation.readyCount);
		Assert.True(gc.playerInfo.hp < PlayerInfo.MAX_HP);
		// Every shot must be either a player hit or counted in stageHitPoints; hp is cut to int
		// before the subtraction. For example, 20 HP lost with attackPower 5 gives 4 hits, and 1
		// stage hit makes 5 shots expected.
		Assert.Equal(animation.fireLeftCount + animation.fireRightCount, (PlayerInfo.MAX_HP - (int)gc.playerInfo.hp) / heli.hpScript.attackPower + heli.stageHitPoints);
		// Escaping lowers the NPC count by one while the kill count stays at zero.
		Assert.Equal(left - 1, gc.LeftNpcCount);
		Assert.Equal(0, gc.playerInfo.killCount);
	}

	[Fact]
	public void A_shot_helicopter_crashes_to_its_side_and_one_shot_while_entering_vanishes()
	{
		GameControl gc = QuietStage();
		var heli = Spawn<AI_HELICOPTER_MOVING>(MODEL.helicopter_01, 1, 0, 500, "AIAnimation_Helicopter");
		PlayUntil(() => heli.ai_status == AI_HELICOPTER_BASE.STATUS_ATTACK);
		float x = heli.transform.position.x;
		Assert.True(x < heli.Die_X.y);

		Shoot(heli);
		Assert.Equal(AI_HELICOPTER_BASE.PathType.DIE, heli.pathTypeIndex);
		PlayUntil(() => !heli);
		// The position can still be read after destruction, because DestroyNow keeps the
		// gameObject link and transform; a lower x means the wreck moved toward negative x.
		Assert.True(heli.transform.position.x < x);
		Assert.Equal(1, gc.playerInfo.killCount);

		// This second helicopter is shot two frames in, while it is still entering; one frame
		// later it is gone and counts as the second kill.
		var entering = Spawn<AI_HELICOPTER_MOVING>(MODEL.helicopter_01, 1, 0, 600, "AIAnimation_Helicopter");
		Frames(2);
		Shoot(entering);
		StandIn.PlayFrame();
		Assert.False(entering);
		Assert.Equal(2, gc.playerInfo.killCount);
	}

	[Fact]
	public void Run_attack_helicopter_fires_while_crossing_and_stops_firing_when_withdrawn()
	{
		QuietStage();
		var heli = Spawn<AI_HELICOPTER_RUN_ATTACK>(MODEL.helicopter_01, 1, 1, 500, "AIAnimation_Helicopter");
		var animation = heli.GetComponent<AIAnimation>();
		PlayUntil(() => heli.ai_status == AI_HELICOPTER_BASE.STATUS_ATTACK);
		float start = heli.path.start.x;
		PlayUntil(() => animation.fireCount + animation.fireLeftCount + animation.fireRightCount > 0);
		// The product is negative only when start and end lie on opposite sides of x = 0: a start
		// of -8 and an end of 8 give -64.
		Assert.True(heli.path.end.x * start < 0);

		heli.setWITHDRAW();
		// The count is taken after the withdraw order; finishing the path and playing 30 more
		// frames must not raise it.
		int fired = animation.readyCount;
		PlayUntil(() => heli.path.progress >= 1f);
		Frames(30);
		Assert.Equal(fired, animation.readyCount);
		// This is an exact float comparison: the helicopter must stop exactly at ScreenEdge, on
		// either side.
		Assert.Equal(FlightPath.ScreenEdge, Mathf.Abs(heli.transform.position.x));
	}

	[Fact]
	public void Boss_enters_its_mixed_phase_below_70_percent_HP_turns_to_fast_passes_below_35_percent_and_fires_on_them()
	{
		GameControl gc = QuietStage();
		var boss = Spawn<AI_HELICOPTER_BOSS>(MODEL.boss_helicopter_01, 6, 0, 500, "AIAnimation_Helicopter");
		PlayUntil(() => boss.ai_status == AI_HELICOPTER_BASE.STATUS_ATTACK);
		Assert.Equal(AI_HELICOPTER_BASE.PathType.MOVE_IN, boss.pathTypeIndex);

		// At 71 percent checkHP reports nothing; at 36 percent it reports true once and false on
		// the repeated call, so each threshold crossing is reported only once.
		boss.hpScript.hp = boss.hpScript.getOriginalHP() * 0.71f;
		Assert.False(boss.checkHP());
		boss.hpScript.hp = boss.hpScript.getOriginalHP() * 0.36f;
		Assert.True(boss.checkHP());
		Assert.False(boss.checkHP());
		boss.hpScript.hp = boss.hpScript.getOriginalHP() * 0.34f;

		// The drop under 35 percent is left to the AI's own frames, which must switch it to
		// RUNNING_ATTACK; checkHP is then expected to report nothing more.
		PlayUntil(() => boss.pathTypeIndex == AI_HELICOPTER_BASE.PathType.RUNNING_ATTACK);
		Assert.False(boss.checkHP());
		var animation = boss.GetComponent<AIAnimation>();
		// These counts are taken at the start of the pass, so the HP check below covers only this
		// pass's shots.
		int fired = animation.fireLeftCount + animation.fireRightCount, hits = boss.stageHitPoints;
		PlayUntil(() => boss.path.progress >= 1f);
		Assert.True(animation.fireLeftCount + animation.fireRightCount > fired);
		Assert.Equal(animation.fireLeftCount + animation.fireRightCount - fired, (PlayerInfo.MAX_HP - (int)gc.playerInfo.hp) / boss.hpScript.attackPower + boss.stageHitPoints - hits);
		StandIn.PlayFrame();
		Assert.Equal(AI_HELICOPTER_BASE.STATUS_INIT, boss.ai_status);
	}

	[Fact]
	public void Quadcopter_targets_a_hostage_by_its_chance_times_the_wave_weight_and_hurts_its_target()
	{
		GameControl gc = QuietStage();
		var hostage = Spawn<AI_HOSTAGE>(MODEL.hostage_01, 3, 0, 1000, "AIAnimation_Hostage");
		// One frame lets the hostage's Start run before GameControl learns of it through
		// updateHostage.
		StandIn.PlayFrame();
		gc.updateHostage(true, hostage);
		var atHostage = Spawn<AI_QUADCOPTER_MOVING>(MODEL.quadcopter_01, 2, 0, 500, "AIAnimation_Helicopter");
		// The weights 10 and 0 replace the 1 set by Spawn; the first quadcopter is expected to
		// pick the hostage and the second the player.
		atHostage.setWaveAttackHostageWeight(10);
		var atPlayer = Spawn<AI_QUADCOPTER_MOVING>(MODEL.quadcopter_01, 2, 0, 600, "AIAnimation_Helicopter");
		atPlayer.setWaveAttackHostageWeight(0);

		PlayUntil(() => atHostage.ai_status == AI_QUADCOPTER_BASE.STATUS_ATTACK && atPlayer.ai_status == AI_QUADCOPTER_BASE.STATUS_ATTACK);
		Assert.Equal(hostage.transform, atHostage.target);
		Assert.Equal(AI_HOSTAGE_BASE.TARGET_ATTACK, hostage.getTargetStatus());
		Assert.Equal(gc.playerModel.transform, atPlayer.target);

		Object.Destroy(atHostage.gameObject);
		var animation = atPlayer.GetComponent<AIAnimation>();
		PlayUntil(() => atPlayer.ai_status == AI_QUADCOPTER_BASE.STATUS_WITHDRAW);
		Assert.Equal(animation.fireCount, (PlayerInfo.MAX_HP - (int)gc.playerInfo.hp) / atPlayer.hpScript.attackPower + atPlayer.stageHitPoints);
	}

	[Fact]
	public void Quadcopter_leader_makes_clones_up_to_its_maximum_which_die_with_it()
	{
		QuietStage();
		var leader = Spawn<AI_QUADCOPTER_MULTIPLE>(MODEL.quadcopter_01, 2, 2, 500, "AIAnimation_Helicopter");
		float attack = leader.GetComponent<ModelHP>().attackPower;
		// FindObjectsOfType lists scripts on active objects only, so 3 means the leader plus two
		// clones.
		PlayUntil(() => Object.FindObjectsOfType(typeof(AI_QUADCOPTER_MULTIPLE)).Length == 3);
		var clones = Object.FindObjectsOfType(typeof(AI_QUADCOPTER_MULTIPLE)).Cast<AI_QUADCOPTER_MULTIPLE>().Where(c => c != leader).ToList();

		Assert.All(clones, c => Assert.Equal(leader.hpScript.getOriginalHP() / 2, c.hpScript.getOriginalHP()));
		// The clone's attack is half the leader's, truncated: 7 gives 3.
		Assert.All(clones, c => Assert.Equal((int)(attack / 2), c.hpScript.attackPower));
		PlayUntil(() => leader.ai_status == AI_QUADCOPTER_BASE.STATUS_WITHDRAW);
		Assert.Equal(3, Object.FindObjectsOfType(typeof(AI_QUADCOPTER_MULTIPLE)).Length);
		Assert.Equal(3, clones.Append(leader).Select(c => c.transform.position.z).Distinct().Count());

		Shoot(leader);
		// The clones' hp is already 0 right after the shot, without a frame played.
		Assert.All(clones, c => Assert.Equal(0f, c.hpScript.hp));
	}

	[Fact]
	public void Shield_enemy_wakes_when_its_attack_starts_attacks_and_goes_back_to_idle()
	{
		GameControl gc = QuietStage();
		var shield = Spawn<AI_SHIELD_AWAKE>(MODEL.enemy_shield_01, 0, 0, 100, "AIAnimation_Shield");
		var animation = shield.GetComponent<AIAnimation>();

		// Watch stops once the state is back to IDLE with four shots fired. The expected list
		// holds two awake, wait and attack cycles and starts at IDLE because Watch records from
		// the first frame onward.
		var states = Watch(() => shield.ai_status, () => shield.ai_status == AI_ENEMY_BASE.STATUS_IDLE && animation.fireCount == 2 * 2);

		Assert.Equal(new[] { AI_ENEMY_BASE.STATUS_IDLE, AI_ENEMY_BASE.STATUS_AWAKE, AI_ENEMY_BASE.STATUS_WAIT_ATTACK, AI_ENEMY_BASE.STATUS_ATTACK, AI_ENEMY_BASE.STATUS_AWAKE, AI_ENEMY_BASE.STATUS_WAIT_ATTACK, AI_ENEMY_BASE.STATUS_ATTACK, AI_ENEMY_BASE.STATUS_IDLE }, states);
		Assert.Equal("AwakeIdle", animation.currentState);
		Assert.Equal(2 * 2, (PlayerInfo.MAX_HP - (int)gc.playerInfo.hp) / shield.hpScript.attackPower + shield.stageHitPoints);
	}

	[Fact]
	public void Hostage_walks_its_route_and_is_saved_or_counts_as_a_hostage_kill_when_shot()
	{
		GameControl gc = QuietStage();
		var hostage = Spawn<AI_HOSTAGE>(MODEL.hostage_01, 3, 0, 1000, "AIAnimation_Hostage");
		// Waypoint 1002's position is where the hostage spawned on point 1000 is expected to stop.
		var end = EnemyWayPoint.Find(1002).transform.position;

		PlayUntil(() => !hostage);
		Near(end, hostage.transform.position);
		Assert.Equal(1, gc.hostageSaveCount);

		var shot = Spawn<AI_HOSTAGE>(MODEL.hostage_01, 3, 0, 1100, "AIAnimation_Hostage");
		Frames(2);
		// A hostage shot two frames in counts as a hostage kill and leaves the save count at one.
		Shoot(shot);
		Assert.Equal(1, gc.hostageKillCount);
		Assert.Equal(1, gc.hostageSaveCount);
	}

	[Fact]
	public void Kidnapped_hostage_is_lowered_and_saved_when_its_kidnapper_dies_and_taken_away_otherwise()
	{
		GameControl gc = QuietStage();
		var kidnapper = Spawn<AI_KIDNAPPER_LIFT>(MODEL.kidnapper_01, 4, 0, 1200, "AIAnimation_Enemy");
		var captive = Spawn<AI_HOSTAGE_KIDNAPPED>(MODEL.hostage_kidnapped_01, 5, 0, 1200, "AIAnimation_Hostage");
		// The kidnapper and the captive are linked by hand, in both directions.
		kidnapper.setHostage(captive);
		captive.setKidnapper(kidnapper);
		PlayUntil(() => captive.transform.position.y >= 3f);
		Frames(5);

		Shoot(kidnapper);
		PlayUntil(() => !captive);
		Assert.Equal(1, gc.hostageSaveCount);

		// A second pair on the same point is left alone; both must vanish with no further save.
		kidnapper = Spawn<AI_KIDNAPPER_LIFT>(MODEL.kidnapper_01, 4, 0, 1200, "AIAnimation_Enemy");
		captive = Spawn<AI_HOSTAGE_KIDNAPPED>(MODEL.hostage_kidnapped_01, 5, 0, 1200, "AIAnimation_Hostage");
		kidnapper.setHostage(captive);
		captive.setKidnapper(kidnapper);
		PlayUntil(() => !captive && !kidnapper);
		Assert.Equal(1, gc.hostageSaveCount);
	}
}
