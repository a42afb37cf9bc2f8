/*
 * Handles what happens when an NPC dies and when the player collects or uses a dropped item.
 * updateKill updates the kill tallies, uses the NPC's profile data to pick a drop, adds score and
 * money or casualty penalties, and spawns floating NGUI labels. The three generate methods load a
 * prefab from Resources above the dead NPC and attach an ItemHandler holding the item type.
 * hitItem later reads that type back, applies the effect to playerInfo or to the timed modes,
 * shows a label and destroys the pickup. The animatedNGUIObject field is overwritten by each label
 * spawn, and the remaining methods keep the hostage, casualty and remaining-enemy counters and
 * refresh the GUI.
 */
using UnityEngine;

public partial class GameControl : GameControlBase
{
	/// <summary>
	/// Only when updateKill is true are the kill and weapon tallies changed; drops, score and
	/// labels below run either way. A flashed gunshot or MGL kill is credited twice, once at the
	/// current weapon-mode index and once at index 2. A kill that is neither gunshot nor MGL is
	/// credited only at index 2.
	/// </summary>
	public override void updateKill(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed,bool isMGL)
	{
		if (updateKill)
		{
			playerInfo.updateKill();
			updateGUI();

			if (isGunShot)
			{
				int modeIndex = inputControl.getWeaponMode();
				playerInfo.weaponKills[modeIndex]++;

				if (isHeadShot) updateheadShot();

				if(isFlashed == true){
					playerInfo.currentFlashedKillCombo++;
					playerInfo.weaponKills[2]++;				
					if(Debug.isDebugBuild) Debug.Log("currentFlashedKillCombo = "+playerInfo.currentFlashedKillCombo);
				}
			}else if(isMGL == true){	
					if(isFlashed == true){
						playerInfo.currentFlashedKillCombo++;	
						playerInfo.weaponKills[2]++;	
						if(Debug.isDebugBuild) Debug.Log("currentFlashedKillCombo = "+playerInfo.currentFlashedKillCombo);
					}

					int modeIndex = inputControl.getWeaponMode();
					playerInfo.weaponKills[modeIndex]++;
			}
			else
				playerInfo.weaponKills[2]++;
		}

		// In VIP mode, killing the VIP returns here, after the kill tallies but before any drop,
		// score or label.
		NpcAI = gameObject.GetComponent(typeof(AI_Base)) as AI_Base;
		if ((ConstInstance.gameMode == GameMode.VIP) && (NpcAI.GetType() == typeof(AI_VIP))) return;

		// Slot 0 is the NPC's score and slot 1 its money, both looked up by NpcID in the current
		// level data; a negative value marks a penalty kill.
		int []killBonus = { LevelData.getNpcScore(current_level_data,NpcAI.NpcID), LevelData.getNpcMoney(current_level_data,NpcAI.NpcID) };
		// profileData[0] picks the drop. Profile 3 gives a weighted supply item unless hunting
		// mode is on. Profiles 0, 4, 5 and 6 give a money item on an 8% roll: Random.Range(0,100)
		// returns 0–99, so 0–7 is 8 of 100. Otherwise they roll for a safe-house item. Any other
		// profile, including 3 in hunting mode, drops a safe-house roll only in hunting mode.
		int []profileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data,NpcAI.NpcID));
		
		if ((profileData[0] == 3) && (!isHuntingMode))
		{
			generateItem(gameObject);
		}
		else if ((profileData[0] == 0) || (profileData[0] == 4) || (profileData[0] == 5) || (profileData[0] == 6))
		{
			int ramdomValue = Random.Range(0, 100);
			if (ramdomValue < 8)
			{
				generateMoneyItem(gameObject, killBonus[1]);
			}
			else
			{
				generateSafeHouseItem(gameObject);
			}
		}
		else if (isHuntingMode)
		{
			generateSafeHouseItem(gameObject);
		}
		
		// If either value is negative, both go to the casualty totals, even a non-negative one.
		// For example, score −100 and money 0 add −100 to casualtyScore and 0 to casualtyMoney.
		if ((killBonus[0] >= 0) && (killBonus[1] >= 0))
		{
			playerInfo.killScore += killBonus[0];
			playerInfo.killMoney += killBonus[1];

			if (updateKill) isLastGunEnemy = true; else isLastGunEnemy = false;
		}
		else
		{
			playerInfo.casualtyScore += killBonus[0];
			playerInfo.casualtyMoney += killBonus[1];
			
			isLastGunEnemy = false;
		}
		
		if (Debug.isDebugBuild) Debug.Log("generateNpc killScore = " + killBonus[0] + ", killMoney = " + killBonus[1]);
		
		// A penalty kill shows a red score label and an orange money label with a cash icon offset
		// by (−2,2). A normal kill shows a label only for a headshot.
		if ((killBonus[0] < 0) || (killBonus[1] < 0))
		{
			if (killBonus[0] < 0)
			{
				// Each label is a clone of the template, placed under the template's parent with
				// its scale, switched on, and positioned by AnimatedNGUIObject at the NPC's world
				// position.
				UILabel kill_spr = (UILabel)Instantiate(gui_hitScore);
				
				kill_spr.transform.parent = gui_hitScore.transform.parent;
				kill_spr.transform.localScale = gui_hitScore.transform.localScale;
				kill_spr.gameObject.SetActive(true);
				
				animatedNGUIObject = kill_spr.GetComponent(typeof(AnimatedNGUIObject)) as AnimatedNGUIObject;
				animatedNGUIObject.setPoition(gameObject.transform.position, Vector2.zero);
				
				kill_spr.text = string.Empty + killBonus[0];
				kill_spr.color = Color.red;
			}
			
			if (killBonus[1] < 0)
			{
				UILabel kill_spr = (UILabel)Instantiate(gui_hitMoney);
				
				kill_spr.transform.parent = gui_hitMoney.transform.parent;
				kill_spr.transform.localScale = gui_hitMoney.transform.localScale;
				kill_spr.gameObject.SetActive(true);
				
				animatedNGUIObject = kill_spr.GetComponent(typeof(AnimatedNGUIObject)) as AnimatedNGUIObject;
				animatedNGUIObject.setPoition(gameObject.transform.position, Vector2.zero);

				kill_spr.text = string.Empty + killBonus[1];
				kill_spr.color = new Color(1f,0.5f,0f,1);

				UISprite cash_spr = (UISprite)Instantiate(gui_hitTexture_icon);

				cash_spr.transform.parent = gui_hitTexture_icon.transform.parent;
				cash_spr.transform.localScale = gui_hitTexture_icon.transform.localScale;
				cash_spr.gameObject.SetActive(true);
				
				animatedNGUIObject = cash_spr.GetComponent(typeof(AnimatedNGUIObject)) as AnimatedNGUIObject;
				animatedNGUIObject.setPoition(gameObject.transform.position, new Vector2(-2,2));
			}
		}
		else 
		{
			if (isHeadShot) 
			{
				UILabel headshot_spr = (UILabel)Instantiate(gui_hitScore);
				
				headshot_spr.transform.parent = gui_hitScore.transform.parent;
				headshot_spr.transform.localScale = gui_hitScore.transform.localScale;
				headshot_spr.gameObject.SetActive(true);
				
				animatedNGUIObject = headshot_spr.GetComponent(typeof(AnimatedNGUIObject)) as AnimatedNGUIObject;
				animatedNGUIObject.setPoition(gameObject.transform.position, Vector2.zero);
				
				headshot_spr.text = LevelData.Item_Text[ConstInstance.buildLocal][8];
				headshot_spr.color = Color.red;
			}
		}
	}

	/// <summary>
	/// Picks a supply item by weighted roulette over the first 8 DropItemWeight entries of the
	/// current game mode. Entries 0–2 count only when the matching checkSupplyInfo flag is true.
	/// For example, weights {10,10,5,3,3,3,3,3} with flags {true,false,true} give a total of 30.
	/// </summary>
	public override void generateItem(GameObject gameObject)
	{
		bool[] supplyInfo = playerInfo.checkSupplyInfo();
		int itemWeight = 0;
		for (int i = 0; i < 8; i++) 
		{
			if (i < 3)
			{
				if (supplyInfo[i]) itemWeight += LevelData.DropItemWeight[(int)ConstInstance.gameMode][i];
			}
			else
				itemWeight += LevelData.DropItemWeight[(int)ConstInstance.gameMode][i];
		}

		// The table holds one slot per unit of weight, so a uniform index makes a weighted pick.
		// In the example it holds ten 0s, five 2s and three each of 3–7.
		int[] Temporary = new int[itemWeight];
		int weightCount = 0;
		for (int i = 0; i < 8; i++) 
		{
			if (((i < 3) && (supplyInfo[i])) || (i > 2))
			{
				for (int j = 0; j < LevelData.DropItemWeight[(int)ConstInstance.gameMode][i]; j++)
				{
					Temporary[weightCount] = i;
					++weightCount;
				}
			}
		}
		
		int randomValue = Temporary[Random.Range(0,itemWeight)];
				
		GameObject itemObject = null;
		// Type 2 loads the grenade prefab chosen by the equipped grenade's id, but the object name
		// still comes from Drop_Item_Prefab.
		if (randomValue == 2)
			itemObject = (GameObject) Instantiate(Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Grenade_Prefab[ConstInstance.getLevelDataEquipmentID(2)]));
		else
			itemObject = (GameObject) Instantiate(Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Prefab[randomValue]));

		itemObject.name = "Item_" + LevelData.Drop_Item_Prefab[randomValue];
		itemObject.transform.position = gameObject.transform.position+Vector3.up;

		ItemHandler itemHandler = null;
		
		// A prefab with its own renderer gets the handler on the root. Otherwise the first child
		// with a rigidbody gets the handler and an upward toss. Either way it takes the item type.
		if (itemObject.renderer != null)
		{
			itemHandler = (ItemHandler)itemObject.AddComponent(typeof(ItemHandler));
			itemHandler.itemType = (DropItem)randomValue;
		}
		else
		{
			// If no child has a rigidbody, no ItemHandler is attached and the spawned object
			// carries no item type.
			Transform[] transformArray = itemObject.GetComponentsInChildren<Transform>();
			
			foreach (Transform tmp in transformArray)
			{
				if ((tmp.rigidbody != null) && (tmp.gameObject != itemObject))
				{
					itemHandler = (ItemHandler)(tmp.gameObject.AddComponent(typeof(ItemHandler)));
					itemHandler.itemType = (DropItem)randomValue;
					tmp.rigidbody.AddForce(Vector3.up * 150 + Vector3.forward * 50);
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Drops a cash pickup chosen by weight among the cash kinds, which start at DropItem.Cash. The
	/// NPC's money is stored on its handler, and hitItem doubles it.
	/// </summary>
	public override void generateMoneyItem(GameObject gameObject, int money)
	{
		int itemWeight = LevelData.DropItemWeight[(int)ConstInstance.gameMode][8];
		
		// Entry 8 is the total cash weight for the mode; zero turns money drops off.
		if (itemWeight == 0) return;
		
		// The table is sized by entry 8 but filled from the per-kind cash entries, so the two
		// totals must agree for the draw to stay within the cash kinds.
		int[] Temporary = new int[itemWeight];
		int weightCount = 0;
		for (int i = (int)DropItem.Cash; i < (int)DropItem.Cash + LevelData.DropItemCashKindNum; i++) 
		{
			for (int j = 0; j < LevelData.DropItemWeight[(int)ConstInstance.gameMode][i]; j++)
			{
				Temporary[weightCount] = i;
				++weightCount;
			}
		}
		
		int randomValue = Temporary[Random.Range(0,itemWeight)];
		
		GameObject itemObject = null;
		if (randomValue == 2)
			itemObject = (GameObject) Instantiate(Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Grenade_Prefab[ConstInstance.getLevelDataEquipmentID(2)]));
		else
			itemObject = (GameObject) Instantiate(Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Prefab[randomValue]));
		
		itemObject.name = "Item_" + LevelData.Drop_Item_Prefab[randomValue];
		itemObject.transform.position = gameObject.transform.position+Vector3.up;

		ItemHandler itemHandler = null;
		
		// Unlike generateItem, this looks for a child with a collider and applies no force. The
		// type and money are set once, after either branch.
		if (itemObject.renderer != null)
			itemHandler = (ItemHandler)itemObject.AddComponent(typeof(ItemHandler));
		else
		{
			Transform[] transformArray = itemObject.GetComponentsInChildren<Transform>();
			
			foreach (Transform tmp in transformArray)
			{
				if ((tmp.collider != null) && (tmp.gameObject != itemObject))
				{
					itemHandler = (ItemHandler)(tmp.gameObject.AddComponent(typeof(ItemHandler)));
					break;
				}
			}
		}
		
		itemHandler.itemType = (DropItem)randomValue;
		itemHandler.SetMoney(money);
	}
	
	/// <summary>
	/// Each SafeHouseLevelDrop row for the selected main level holds two safe-house types in [0]
	/// and [1] (−1 means none) and two thresholds out of 100 in [2] and [3]. The tests run in
	/// order, so for row {1,4,10,25} a roll of 7 drops type 1, a roll of 18 drops type 4, and a
	/// roll of 60 drops nothing.
	/// </summary>
	public override void generateSafeHouseItem(GameObject gameObject)
	{
		int randomValue = Random.Range(0, 100);
		if (Debug.isDebugBuild) Debug.Log("generateSafeHouseItem randomValue="+randomValue);

		int itemIndex = -1;
		if ((LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][0] != -1) && (randomValue < LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][2])) 
			itemIndex = 0;
		else if ((LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][1] != -1) && (randomValue < LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][3])) 
			itemIndex = 1;

		if (Debug.isDebugBuild) Debug.Log("generateSafeHouseItem itemIndex="+itemIndex);
		if (itemIndex == -1) return;

		GameObject itemObject = null;
		// The chosen type indexes the prefab path and also offsets from SafeHouse1 to give the
		// item type.
		int safeHouseType = LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][itemIndex];

		string path = LevelData.Drop_Item_SafeHouse_Prefab[safeHouseType];
		if (Debug.isDebugBuild) Debug.Log(" generateSafeHouseItem : "+LevelData.Drop_Item_Path+path);
		itemObject = (GameObject) Instantiate(Resources.Load(LevelData.Drop_Item_Path + path));

		itemObject.name = "Item_" + path;
		itemObject.transform.position = gameObject.transform.position + Vector3.up;

		ItemHandler itemHandler = null;
		
		if (itemObject.renderer != null)
			itemHandler = (ItemHandler)itemObject.AddComponent(typeof(ItemHandler));
		else
		{
			Transform[] transformArray = itemObject.GetComponentsInChildren<Transform>();
			
			foreach (Transform tmp in transformArray)
			{
				if ((tmp.collider != null) && (tmp.gameObject != itemObject))
				{
					itemHandler = (ItemHandler)(tmp.gameObject.AddComponent(typeof(ItemHandler)));
					break;
				}
			}
		}
		
		itemHandler.itemType = DropItem.SafeHouse1 + safeHouseType;
		// Stores 1, so each pickup adds one to the matching safeHouseItem count.
		itemHandler.SetMoney(1);
	}
	
	/// <summary>
	/// Pickup path without an explicit use. Types from Medic up to but not including Cash also
	/// advance missionEventAct[9]. Destroy is delayed by 0.1s, so the object is still non-null at
	/// this check.
	/// </summary>
	public override void hitItem(DropItem _itemType, GameObject gameObject, int money)
	{
		hitItem(_itemType, gameObject, money, false, 0, 0);
		
		if ((_itemType >= DropItem.Medic) && (_itemType < DropItem.Cash) && (gameObject != null))
			ConstInstance.missionEventAct[9]++;
	}
	
	/// <summary>
	/// With is_use true the effect comes from use, not pickup: no label, no destroy and no
	/// hitItemCount. _value1 and _value2 replace the level's default durations and amounts.
	/// </summary>
	public override void hitItem(DropItem _itemType, GameObject gameObject, int money, bool is_use, int _value1, int _value2)
	{
		UILabel kill_spr = null;
		if (_itemType == DropItem.None) return;
		
		if (!is_use && gameObject)
		{
			// Cash and safe-house pickups clone the money template and sit 0.5 higher; all other
			// types clone the score template.
			if ((_itemType == DropItem.Cash) || ((_itemType >= DropItem.SafeHouse1) && (_itemType <= DropItem.SafeHouse7)))
				kill_spr = (UILabel)Instantiate(gui_hitMoney);
			else
				kill_spr = (UILabel)Instantiate(gui_hitScore);
			
			kill_spr.transform.parent = gui_hitScore.transform.parent;
			kill_spr.transform.localScale = gui_hitScore.transform.localScale;
			kill_spr.gameObject.SetActive(true);
			
			animatedNGUIObject = kill_spr.GetComponent(typeof(AnimatedNGUIObject)) as AnimatedNGUIObject;
			if ((_itemType == DropItem.Cash) || ((_itemType >= DropItem.SafeHouse1) && (_itemType <= DropItem.SafeHouse7)))
				animatedNGUIObject.posShift = new Vector3(0,0.5f,0);
			animatedNGUIObject.setPoition(gameObject.transform.position, Vector2.zero);
		}
		
		if (Debug.isDebugBuild) Debug.Log(" hitItem : "+_itemType);
		switch (_itemType)
		{
			case DropItem.Medic : 
				if (!is_use) 
				{
					if (kill_spr)
					{
						// Pickup heals 20% of PlayerInfo.MAX_HP, so 100 max HP gives +20. Use
						// heals _value1 instead. The HP text is padded to three digits, so 85
						// shows as "085".
						kill_spr.text = "+" + Mathf.RoundToInt(PlayerInfo.MAX_HP*20/100) + LevelData.Item_Text[ConstInstance.buildLocal][0];
						kill_spr.color = Color.red;
					}
					
					playerInfo.updateHP(PlayerInfo.MAX_HP*20/100); // 20%HP Recovery
				} 
				else 
				{
					playerInfo.updateHP(_value1);
				}
				
				gui_playerHP.text = string.Format("{0:000}", playerInfo.hp);
				
				if (medicParticle)
				{
					medicParticle.SetActive(true);
					if (medicParticle.animation) medicParticle.animation.Play();
					medicParticle.transform.localPosition = playerModel.transform.localPosition;
				}
				break;
			case DropItem.Ammo : 
				if (!is_use && kill_spr)
				{
					kill_spr.text = LevelData.Item_Text[ConstInstance.buildLocal][1];
					kill_spr.color = new Color(1f,0.5f,0f,1);
				}
				// Refills supply slots 0 and 1 and refreshes the bullet text for slot 0.
				playerInfo.addSupplyBullet(0);
				playerInfo.addSupplyBullet(1);
				
	
				inputControl.updateBulletText(0);
				break;
			case DropItem.Grenade : 
				if (!is_use && kill_spr)
				{
					// The label shows the supply amount that ItemFullData lists for the equipped
					// grenade.
					kill_spr.text = "+" + LevelData.ItemFullData[2][ConstInstance.getLevelDataEquipmentID(2)][LevelData.ITEM_SUBITEM_SUPPLY] + LevelData.Item_Text[ConstInstance.buildLocal][2];
					kill_spr.color = new Color(1f,0.5f,0f,1);
				}
				playerInfo.addSupplyBullet(2);
				
				inputControl.updateBulletText(2);
				break;
			case DropItem.Scope : 
				if (!is_use) 
				{
					if (kill_spr)
					{
						kill_spr.text = LevelData.Item_Text[ConstInstance.buildLocal][3];
						kill_spr.color = Color.blue;
					}
					// Starts big-head mode with a fresh counter and applies its duration to
					// hostages, NPCs, saved wave enemies and the VIP.
					bigHeadTime = LevelData.BIG_HEAD_TIME;
				} 
				else 
				{
					bigHeadTime = _value1;
				}
				
				isBigHeadMode = true;
				bigHeadTimeCnt = 0;
				
				int i = 0;
				ModelHP targetModelHP = null;
				bool wasActive = false;
				
				if (isHostageMode)
				{
					for (i = 0; i < HostageObject.Length; i++)
					{
						if (HostageObject[i])
						{
							// Each hostage is switched on while the mode is applied and switched
							// back off if it was inactive before.
							wasActive = HostageObject[i].activeInHierarchy;
							HostageObject[i].SetActive(true);
							
							targetModelHP = HostageObject[i].GetComponent<ModelHP>();
							if (targetModelHP) targetModelHP.setBigHeadMode(bigHeadTime);
							if (!wasActive) HostageObject[i].SetActive(wasActive);
						}
					}
				}
				
				for (i = 0; i < NpcObject.Length; i++)
				{
					if (NpcObject[i])
					{
						wasActive = NpcObject[i].activeInHierarchy;
						targetModelHP = NpcObject[i].GetComponent<ModelHP>();
						if (targetModelHP) targetModelHP.setBigHeadMode(bigHeadTime);
						if (!wasActive) NpcObject[i].SetActive(wasActive);
					}
				}
				
				for (i = 0; i < saveUpWaveEnemyGameObject.Length; i++)		
				{
					if (saveUpWaveEnemyGameObject[i])
					{
						wasActive = saveUpWaveEnemyGameObject[i].activeInHierarchy;
						
						targetModelHP = saveUpWaveEnemyGameObject[i].GetComponent<ModelHP>();
						if (targetModelHP) targetModelHP.setBigHeadMode(bigHeadTime);
						if (!wasActive) saveUpWaveEnemyGameObject[i].SetActive(wasActive);
					}
				}
				
				if (ai_VIP)
				{
					targetModelHP = ai_VIP.gameObject.GetComponent<ModelHP>();
					if (targetModelHP) targetModelHP.setBigHeadMode(bigHeadTime);
				}
				break;
			case DropItem.SlowMotion : 
				if (!is_use)
				{
					if (kill_spr)
					{
						kill_spr.text = LevelData.Item_Text[ConstInstance.buildLocal][4];
						kill_spr.color = Color.blue;
					}
					slowMotionTimeMode = LevelData.SLOW_MOTION_TIME;
				} 
				else 
				{
					slowMotionTimeMode = _value1;
				}
				
				isSlowMotionMode = true;
				slowMotionTimeModeCnt = 0;
				// Slows global time by setting Time.timeScale; slowMotionTimeModeCnt restarts at
				// zero for the new duration.
				Time.timeScale = LevelData.SLOW_MOTION_NUMBER;
				break;
			case DropItem.Helmet : 
				if (!is_use) 
				{
					if (kill_spr)
					{
						kill_spr.text = LevelData.Item_Text[ConstInstance.buildLocal][5];
						kill_spr.color = Color.blue;
					}
					godModeTime = LevelData.I_AM_GOD_TIME;
				} 
				else 
				{
					godModeTime = _value1;
				}
				
				// Turns god mode on, shows its particle at the player model's position if one
				// exists, and restarts godModeTimeCnt.
				isGodMode = true;
				
				if (godModeParticle)
				{
					godModeParticle.SetActive(true);
					godModeScript.setOnOffEffect(true);
					godModeParticle.transform.localPosition = playerModel.transform.localPosition;
				}
				godModeTimeCnt = 0;
				break;
			case DropItem.WalkieTalkie : 
				if (!is_use && kill_spr)
				{
					kill_spr.text = LevelData.Item_Text[ConstInstance.buildLocal][6];
					kill_spr.color = Color.blue;
				}
				
				// Drops a BigBomb from above and in front of this object with a downward velocity.
				// It shifts 1.5 further left when the first move object's moveDistance is
				// positive, and adds the stage's Z offset.
				GameObject bomb = (GameObject)Instantiate(Resources.Load(LevelData.BigBomb_Prefab));

				var isLeft = movegameobjects[0].moveDistance > 0;

				bomb.transform.position = transform.position+new Vector3(-2.94f+(!isLeft?0:-1.5f),10,-15) + new Vector3(0, 0, LevelResourceLoader.getStageParameterBoomPosZ());
				bomb.rigidbody.velocity = new Vector3(3,-10,0);

				// When used, _value1 sets both the bomb damage and the enemy damage, and _value2
				// sets the boss damage.
				if (is_use)
				{
					Grenade_Remover grenadeRemover = bomb.GetComponent<Grenade_Remover>();
					if (grenadeRemover != null) 
					{
						grenadeRemover.SetbombDamage(_value1);
						grenadeRemover.SetbombEnemyDamage(_value1);
						grenadeRemover.setBombBossDamage(_value2);
					}				
				}
				break;
			case DropItem.Beverages : 
				if (!is_use)
				{
					if (kill_spr)
					{
						kill_spr.text = LevelData.Item_Text[ConstInstance.buildLocal][7];
						kill_spr.color = Color.blue;
					}
					powerUpModeTime = LevelData.ENERGY_TIME;
					powerUpModeNum = LevelData.POWER_UP_NUMBER;
				}
				else 
				{
					powerUpModeTime = _value1;
					// _value2 arrives as a percentage, so 150 becomes a multiplier of 1.5.
					powerUpModeNum = _value2 * 0.01f;
				}
				
				isPowerUpMode = true;
				
				if (powerUpParticle)
				{
					powerUpParticle.SetActive(true);
					powerUpParticle.transform.localPosition = playerModel.transform.localPosition;
				}
				powerUpModeTimeCnt = 0;
				break;
			case DropItem.Cash : 
				if (!is_use && gameObject)
				{
					// Cash pays twice the stored money: 30 shows "60" and adds 60 to killMoney.
					// kill_spr exists only under this same guard.
					kill_spr.text = string.Empty + (money*2);
					kill_spr.color = new Color(1f,0.5f,0f,1);

					UISprite cash_spr = (UISprite)Instantiate(gui_hitTexture_icon);
					
					cash_spr.transform.parent = gui_hitTexture_icon.transform.parent;
					cash_spr.transform.localScale = gui_hitTexture_icon.transform.localScale;
					cash_spr.gameObject.SetActive(true);
					
					animatedNGUIObject = cash_spr.GetComponent(typeof(AnimatedNGUIObject)) as AnimatedNGUIObject;
					animatedNGUIObject.posShift = new Vector3(0,0.5f,0);
					animatedNGUIObject.setPoition(gameObject.transform.position, new Vector2(-2,2));
				}

				playerInfo.killMoney += money*2;
				break;
			
			case DropItem.SafeHouse1 : 
			case DropItem.SafeHouse2 : 
			case DropItem.SafeHouse3 : 
			case DropItem.SafeHouse4 : 
			case DropItem.SafeHouse5 : 
			case DropItem.SafeHouse6 : 
			case DropItem.SafeHouse7 : 
				// internalCode runs 0–6 and indexes safeHouseItem; it also gives the icon suffix
				// 1–7, so SafeHouse3 uses "slotmachine_icon_3".
				int internalCode = (int)_itemType - (int)DropItem.SafeHouse1;
				if (!is_use && gameObject)
				{
					kill_spr.text = string.Empty + money;
					kill_spr.color = new Color(1f,0.5f,0f,1);

					UISprite cash_spr = (UISprite)Instantiate(gui_hitTexture_icon);
					
					cash_spr.spriteName = "slotmachine_icon_" + (internalCode + 1);
					cash_spr.transform.parent = gui_hitTexture_icon.transform.parent;
					cash_spr.transform.localScale = gui_hitTexture_icon.transform.localScale;
					cash_spr.gameObject.SetActive(true);
					
					animatedNGUIObject = cash_spr.GetComponent(typeof(AnimatedNGUIObject)) as AnimatedNGUIObject;
					animatedNGUIObject.posShift = new Vector3(0,0.5f,0);
					animatedNGUIObject.setPoition(gameObject.transform.position, new Vector2(-2,2));
				}

				playerInfo.safeHouseItem[internalCode] += money;
				break;
		}
		
		// A pickup counts toward hitItemCount and is destroyed after 0.1s. When the handler sits
		// on a child, as the generate methods can attach it, the parent is destroyed to remove the
		// whole prefab.
		if ((!is_use) && (gameObject))
		{
			playerInfo.hitItemCount++;
			
			if (gameObject.transform.parent != null)
				Destroy(gameObject.transform.parent.gameObject, 0.1f);
			else
				Destroy(gameObject, 0.1f);
		}
	}
	
	/// <summary>
	/// Collects each active ItemHandler found in the scene through the pickup path, so each also
	/// gets its label, its destruction and the mission count.
	/// </summary>
	public override void hitAllItem()
	{
		ItemHandler[] itemHandlers = FindObjectsOfType(typeof(ItemHandler)) as ItemHandler[];
		for (int i = 0; i < itemHandlers.Length; i++)
		{
			if (itemHandlers[i]) hitItem(itemHandlers[i].itemType, itemHandlers[i].gameObject, itemHandlers[i].GetMoney());
		}
	}
	
	/// <summary>
	/// In Hostage mode a save also plays the second UI animation.
	/// </summary>
	public override void updateHostageSave()
	{
		hostageSaveCount++;
		updateGUI();
		
		if (ConstInstance.gameMode == GameMode.Hostage) doUIAnimation2();
	}
	
	/// <summary>
	/// A hostage kill also counts as a casualty, and in Hostage mode plays the first UI animation.
	/// </summary>
	public override void updateHostageKill()
	{
		hostageKillCount++;
		playerInfo.casualtyCount++;
		updateGUI();
		if (ConstInstance.gameMode == GameMode.Hostage) doUIAnimation1();
	}
	
	/// <summary>
	/// Counts the casualty only, with no GUI refresh.
	/// </summary>
	public override void updateCivilianKill()
	{
		playerInfo.casualtyCount++;
	}

	/// <summary>
	/// Decrements the hostage or NPC count and always the total generated count; the "En:" label
	/// shows only the NPC count.
	/// </summary>
	public override void updateLeft(bool setHostage)
	{
		if (setHostage) LeftHostageCount--;
		else LeftNpcCount--;

		if (gui_leftCount) gui_leftCount.text = "En:" + LeftNpcCount;
		generateTotalNpcCount--;

		if (gui_totalEnemy) gui_totalEnemy.text = string.Format("{0:000}", generateTotalNpcCount);

		// updateGUI runs only for the listed modes; any other mode skips the refresh.
		switch (ConstInstance.gameMode)
		{
			case GameMode.Campaign : updateGUI(); break;
			case GameMode.Snipe : updateGUI(); break;
			case GameMode.Survival : updateGUI(); break;
			case GameMode.Hostage : updateGUI(); break;
			case GameMode.VIP : updateGUI(); break;
			case GameMode.Boss : updateGUI(); break;
			case GameMode.Hunting : updateGUI(); break;
			case GameMode.Assault : updateGUI(); break;
		}
	}
}
