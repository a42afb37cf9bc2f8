/*
 * Tests combat in a running stage: kills and their score, money and counters, flashed and bomb
 * kills, escapes and hostages, drops, pickups and timed power-ups. Most tests start level 1-0
 * through RunningStage, which plays frames until an enemy with health exists. They then act on
 * that enemy through GameControl and PlayerInfo and check counters, HUD labels and scene objects.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StageCombatTests : EngineTest
{
	/// <summary>Level 1-0 running, with its first enemy spawned and started.</summary>
	static GameControl RunningStage(out AI_Base enemy)
	{
		GameControl gc = StartStage(1, 0);
		AI_Base found = null;
		// The lambda assigns found as a side effect, so the enemy seen in the last polled frame is
		// returned. AI without an hpScript is skipped.
		PlayUntil(() => (found = UnityEngine.Object.FindObjectsOfType(typeof(AI_Base)).Cast<AI_Base>().FirstOrDefault(a => a.hpScript)) != null);
		enemy = found;
		return gc;
	}

	[Fact]
	public void A_shot_enemy_dies_and_its_kill_score_money_and_counters_are_counted()
	{
		GameControl gc = RunningStage(out AI_Base enemy);
		int[] row = LevelData.getLevelData();
		int left = gc.LeftNpcCount, total = gc.generateTotalNpcCount;
		GameObject body = enemy.hpScript.deadObject;

		// Half the HP with the headshot flag set must be fatal: the enemy is gone after a frame
		// and one headshot is counted.
		enemy.hpScript.applyDamage(enemy.hpScript.getHP() / 2, true, HurtKind.Gun, 100f, 0f, enemy.transform.position, true);
		StandIn.PlayFrame();

		// A destroyed Unity object compares false, yet its NpcID is still read below from the
		// managed object.
		Assert.False(enemy);
		Assert.Equal(1, gc.playerInfo.killCount);
		Assert.Equal(1, gc.playerInfo.weaponKills[0]);
		Assert.Equal(1, gc.playerInfo.headShotCount);
		// Kill score and money come from the current level row for this NPC id.
		Assert.Equal(LevelData.getNpcScore(row, enemy.NpcID), gc.playerInfo.killScore);
		Assert.Equal(LevelData.getNpcMoney(row, enemy.NpcID), gc.playerInfo.killMoney);
		Assert.Equal(left - 1, gc.LeftNpcCount);
		Assert.Equal(total - 1, gc.generateTotalNpcCount);
		// The left-count label shows En: followed by the new count, and a floating animated label
		// shows Item_Text[0][8].
		Assert.Equal("En:" + (left - 1), gc.gui_leftCount.text);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>(), l => l.text == LevelData.Item_Text[0][8] && l.GetComponent<AnimatedNGUIObject>());
		if (body) Assert.True(body.activeSelf);
	}

	[Fact]
	public void Flashed_kills_count_twice_and_bomb_kills_count_in_the_weapon_mode()
	{
		GameControl gc = RunningStage(out AI_Base enemy);
		enemy.isflashable = true;

		// With isflashable set, this hit must record the one kill in weaponKills slots 0 and 2 and
		// start the flashed kill combo at 1.
		enemy.hpScript.applyDamage(1000f, false, HurtKind.Gun, 100f, 1f, enemy.transform.position, true);

		Assert.Equal(new[] { 1, 0, 1 }, gc.playerInfo.weaponKills);
		Assert.Equal(1, gc.playerInfo.currentFlashedKillCombo);
	}

	[Fact]
	public void An_escape_lowers_the_left_count_and_an_escaped_hostage_counts_in_mission_12()
	{
		GameControl gc = RunningStage(out AI_Base enemy);
		int left = gc.LeftNpcCount;

		// Any erased NPC lowers the left count, but mission counter 12 must rise only for the
		// hostage.
		gc.eraseNpc(enemy.gameObject);
		Assert.Equal(left - 1, gc.LeftNpcCount);
		Assert.Equal(0, ConstInstance.missionEventAct[12]);

		gc.eraseNpc(Add<AI_HOSTAGE>("hostage").gameObject);
		Assert.Equal(1, ConstInstance.missionEventAct[12]);
	}

	[Fact]
	public void Drops_leave_out_supplies_the_player_does_not_need()
	{
		GameControl gc = RunningStage(out AI_Base enemy);
		var full = new HashSet<DropItem>();
		var hurt = new HashSet<DropItem>();

		// Drops are random, so 100 tries per batch give each kind a chance to appear. At full
		// health no Medic, Ammo or Grenade may drop, though Scope does. After losing 50 HP, Medic
		// must show up.
		for (int i = 0; i < 100; i++) gc.generateItem(enemy.gameObject);
		foreach (ItemHandler item in UnityEngine.Object.FindObjectsOfType(typeof(ItemHandler))) { full.Add(item.itemType); UnityEngine.Object.Destroy(item.gameObject); }
		gc.playerInfo.updateHP(-50);
		for (int i = 0; i < 100; i++) gc.generateItem(enemy.gameObject);
		foreach (ItemHandler item in UnityEngine.Object.FindObjectsOfType(typeof(ItemHandler))) hurt.Add(item.itemType);

		Assert.DoesNotContain(DropItem.Medic, full);
		Assert.DoesNotContain(DropItem.Ammo, full);
		Assert.DoesNotContain(DropItem.Grenade, full);
		Assert.Contains(DropItem.Scope, full);
		Assert.Contains(DropItem.Medic, hurt);
	}

	[Fact]
	public void Money_and_safe_house_drops_take_their_kind_and_value()
	{
		GameControl gc = RunningStage(out AI_Base enemy);

		gc.generateMoneyItem(enemy.gameObject, 25);
		// Fifty safe house drops must cover both booty kinds listed for level 1 in
		// SafeHouseLevelDrop, and every non-cash drop must carry a value of 1.
		for (int i = 0; i < 50; i++) gc.generateSafeHouseItem(enemy.gameObject);
		var items = UnityEngine.Object.FindObjectsOfType(typeof(ItemHandler)).Cast<ItemHandler>().ToList();

		Assert.Contains(items, i => i.itemType == DropItem.Cash && i.GetMoney() == 25);
		int[] drop = LevelData.SafeHouseLevelDrop[1];
		Assert.Contains(items, i => i.itemType == DropItem.SafeHouse1 + drop[0]);
		Assert.Contains(items, i => i.itemType == DropItem.SafeHouse1 + drop[1]);
		Assert.All(items.Where(i => i.itemType != DropItem.Cash), i => Assert.Equal(1, i.GetMoney()));
	}

	[Fact]
	public void Hunted_prey_can_drop_booty()
	{
		StartStage(0, 1);
		PlayUntil(() =>
		{
			// Every living prey is shot each frame until an item of kind SafeHouse1 or later lies
			// in the scene.
			foreach (AI_Base prey in UnityEngine.Object.FindObjectsOfType(typeof(AI_Base))) if (prey.hpScript && prey.hpScript.getHP() > 0) Shoot(prey);
			return UnityEngine.Object.FindObjectsOfType(typeof(ItemHandler)).Cast<ItemHandler>().Any(i => i.itemType >= DropItem.SafeHouse1);
		});
	}

	[Fact]
	public void Pickups_apply_their_effect()
	{
		GameControl gc = RunningStage(out AI_Base enemy);
		PlayerInfo player = gc.playerInfo;
		player.updateHP(-50);
		player.supply[0] = 0;
		int money = player.killMoney;

		// Each pickup is hit with a null object. The expected HP is 77, shown zero-padded as 077,
		// and the 40 cash pickup must add 80 kill money. Mission counter 9 must stay 0, unlike the
		// ground pickups in a later test.
		gc.hitItem(DropItem.Medic, null, 0);
		gc.hitItem(DropItem.Ammo, null, 0);
		gc.hitItem(DropItem.Scope, null, 0);
		gc.hitItem(DropItem.SlowMotion, null, 0);
		gc.hitItem(DropItem.Helmet, null, 0);
		gc.hitItem(DropItem.Beverages, null, 0);
		gc.hitItem(DropItem.Cash, null, 40);
		// SafeHouse3 is counted in safeHouseItem[2], its offset from SafeHouse1.
		gc.hitItem(DropItem.SafeHouse3, null, 1);
		gc.hitItem(DropItem.Medic, null, 0, true, 7, 0);

		Assert.Equal(77, player.hp);
		Assert.Equal("077", gc.gui_playerHP.text);
		Assert.Equal(player.maxSupply[0], player.supply[0]);
		Assert.Equal(LevelData.BIG_HEAD_TIME, enemy.hpScript.bigHeadTimeLeft);
		Assert.Equal(LevelData.SLOW_MOTION_NUMBER, Time.timeScale);
		Assert.True(gc.isGodMode);
		Assert.Equal(LevelData.POWER_UP_NUMBER, gc.powerUpModeNum);
		Assert.Equal(money + 80, player.killMoney);
		Assert.Equal(1, player.safeHouseItem[2]);
		Assert.Equal(0, ConstInstance.missionEventAct[9]);
	}

	[Fact]
	public void A_grenade_pickup_gives_the_equipped_grenades_supply_that_its_label_shows()
	{
		// Grenade slot 2 is equipped before the stage starts, so a grenade pickup adds 2 and shows
		// +2 Grenades.
		ConstInstance.levelEquipment[2] = 1;
		GameControl gc = RunningStage(out AI_Base enemy);
		gc.playerInfo.supply[2] = 0;

		gc.hitItem(DropItem.Grenade, enemy.gameObject, 0);

		Assert.Equal(2, gc.playerInfo.supply[2]);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>(), l => l.text == "+2 Grenades");
	}

	[Fact]
	public void Picking_up_items_on_the_ground_counts_them_and_the_air_strike_bombs_the_enemies()
	{
		GameControl gc = RunningStage(out AI_Base enemy);
		gc.generateMoneyItem(enemy.gameObject, 10);
		gc.generateItem(enemy.gameObject);
		int onGround = UnityEngine.Object.FindObjectsOfType(typeof(ItemHandler)).Length;

		// hitAllItem must collect and count every item on the ground and raise mission counter 9.
		// The air strike called in by the walkie talkie must kill the enemy within 45 frames.
		gc.hitAllItem();
		gc.hitItem(DropItem.WalkieTalkie, null, 0, true, 1000, 0);
		Frames(45);

		Assert.Equal(onGround, gc.playerInfo.hitItemCount);
		Assert.Equal(1, ConstInstance.missionEventAct[9]);
		Assert.Empty(UnityEngine.Object.FindObjectsOfType(typeof(ItemHandler)));
		Assert.False(enemy);
		Assert.True(gc.playerInfo.killCount >= 1);
	}

	[Fact]
	public void Power_ups_last_their_real_time_under_slow_motion()
	{
		GameControl gc = RunningStage(out AI_Base enemy);
		gc.hitItem(DropItem.SlowMotion, null, 0);
		gc.hitItem(DropItem.Helmet, null, 0);

		// Frames are counted at 30 per second of real time, plus 2 frames of margin. Slow motion
		// must end after its real duration despite the lowered time scale, while god mode, which
		// lasts longer, must still be on.
		Frames(30 * LevelData.SLOW_MOTION_TIME + 2);
		Assert.False(gc.isSlowMotionMode);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(gc.isGodMode);

		Frames(30 * (LevelData.I_AM_GOD_TIME - LevelData.SLOW_MOTION_TIME) + 2);
		Assert.False(gc.isGodMode);
	}

	[Fact]
	public void A_shot_hostage_is_a_casualty_and_a_hostage_kill_and_one_that_walks_off_is_saved()
	{
		GameControl gc = StartStage(2, 2);
		AI_HOSTAGE hostage = null;
		// Level 2-2 is played until a hostage with health appears.
		PlayUntil(() => (hostage = UnityEngine.Object.FindObjectOfType(typeof(AI_HOSTAGE)) as AI_HOSTAGE) && hostage.hpScript);
		int[] row = LevelData.getLevelData();

		// Shooting the hostage must count as a casualty, not a kill, and show its score in a red
		// label. updateHostageSave must then count one save.
		Shoot(hostage);

		Assert.Equal(LevelData.getNpcScore(row, hostage.NpcID), gc.playerInfo.casualtyScore);
		Assert.Equal(LevelData.getNpcMoney(row, hostage.NpcID), gc.playerInfo.casualtyMoney);
		Assert.Equal(0, gc.playerInfo.killScore);
		Assert.Equal(1, gc.hostageKillCount);
		Assert.Equal(1, gc.playerInfo.casualtyCount);
		Assert.Contains(UnityEngine.Object.FindObjectsOfType(typeof(UILabel)).Cast<UILabel>(), l => l.text == "" + LevelData.getNpcScore(row, hostage.NpcID) && l.color == Color.red);

		gc.updateHostageSave();
		Assert.Equal(1, gc.hostageSaveCount);
	}
}
