/*
 * Spawns and retires the NPCs of a level's waves for GameControl. preGenerateNpc and
 * prepareGenerateHuntingUnlimitedNpc take or create inactive pooled models per NPC id, with death
 * models kept under id + 100. Each frame generateNpcCheck advances a spawn timer and, once it
 * passes the current entry's time, calls generateNpc, which activates the next pooled object,
 * attaches its AI through setNpcAI and advances the pending counters. Special AI types spawn
 * linked groups or a boss. killNpc and eraseNpc then lower the alive counters shared with the
 * spawn path and record whether the removal was a kill or an escape.
 */
using System;
using System.Collections;
using Paladin.Util;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public partial class GameControl : GameControlBase
{
	public UISprite[] gui_gameModeTexture2;
	public UILabel[] gui_gameModeText2;

	/// <summary>
	/// Raw level row read through LevelData helpers and LEVEL_DATA_COL; column 11 is passed to each
	/// AI as its hostage-attack weight.
	/// </summary>
	protected int[] current_level_data;
	protected Hashtable current_level_waves_id;
	/// <summary>
	/// Indexed by wave index minus one; each value maps an entry key to an array whose element 0 is
	/// the spawn time, element 1 the NPC id and element 2 the fixed spawn point.
	/// </summary>
	protected Hashtable current_level_waves_data;

	protected Hashtable NpcModelBase;
	/// <summary>
	/// Pools of prepared models keyed by NPC id; the matching death models sit under the id plus
	/// 100, at the same position in their array.
	/// </summary>
	protected Hashtable NpcModel;
	/// <summary>
	/// Per NPC id, the position of the next unused model in NpcModel; preGenerateNpc advances it
	/// after each take.
	/// </summary>
	protected int[] NpcModelIdx;

	/// <summary>
	/// Objects in spawn order; currentNpcIndex points at the next one to activate, and NpcIndex at
	/// the same position gives its key in the wave data.
	/// </summary>
	protected GameObject[] NpcObject;
	protected int[] NpcIndex;
	protected int currentWaveIndex;
	protected int currentNpcIndex;
	/// <summary>
	/// NPCs currently alive; generateNpcCount is how many of the wave are still to spawn.
	/// </summary>
	protected int currentNpcCount;
	protected int generateNpcCount;
	protected float generateNpcTime;
	/// <summary>
	/// True when the last NPC removed escaped rather than being killed.
	/// </summary>
	protected bool isLastErase;

	protected GameObject[] HostageObject;
	protected int[] HostageIndex;
	protected int currentHostageWaveIndex;
	protected int currentHostageIndex;
	protected int currentHostageCount;
	protected int generateHostageCount;
	protected float generateHostageTime;
	protected bool isLastHostageErase;
	protected bool isHostageMode;
	protected int bestHuntingCombo;
	protected int currentHuntingCombo;
	protected bool isHuntingMode;
	protected int unlimitedWaveIdx;
	int preyMissCnt;


	/// <summary>
	/// Set only by generateNpc when asked to fetch the HP script, which generateNpcCheck does for
	/// boss AI types 12 to 15.
	/// </summary>
	protected ModelHP HP_Boss;
	protected bool isBossAlive;
	protected bool showBossWarring;
	protected float BossWarringPass;
	protected int BossWarringCount;

	/// <summary>
	/// AI component most recently attached by setNpcAI.
	/// </summary>
	protected AI_Base NpcAI;
	protected bool isLastGunEnemy;

	protected bool isBigHeadMode;
	protected float bigHeadTime;
	protected float bigHeadTimeCnt;

	/// <summary>
	/// generateNpcCheck shifts nextNPCType into currentNPCType before reading the new profile, so
	/// currentNPCType trails by one spawn.
	/// </summary>
	int currentNPCType, nextNPCType;

	/// <summary>
	/// Takes the next pooled model for wave entry index, detaches it at its parent's position and
	/// renames it with a wave-and-index suffix. It sets HP and attack from the level data and, for
	/// a profile whose field 6 is 1, marks it as a boss with enemy damage at a tenth of its HP
	/// (1000 HP gives 100). If the model plays a death, the paired death model at id plus 100 is
	/// detached, moved to local x = -10 and deactivated. Both objects are returned inactive.
	/// </summary>
	public override GameObject preGenerateNpc(int index, bool setHostage)
	{
		Hashtable waves = (Hashtable) current_level_waves_data[(!setHostage ? currentWaveIndex : currentHostageWaveIndex) - 1];
		UnityScript.Lang.Array npcEntry = (UnityScript.Lang.Array) waves[index];
		int npcID = RuntimeServices.UnboxInt32(npcEntry[1]);
		
		if (Debug.isDebugBuild)	Debug.Log("preGenerateNpc index = " + index + ", modelIdx = " + NpcModelIdx[npcID]);
		if (Debug.isDebugBuild)	Debug.Log("preGenerateNpc NpcID = " + npcID);

		int[] currentProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, npcID));

		GameObject baseNpcObject = ((UnityScript.Lang.Array) NpcModel[npcID])[NpcModelIdx[npcID]] as GameObject;
		GameObject model_go = baseNpcObject;
		model_go.transform.position = model_go.transform.parent.transform.position;
		model_go.transform.parent = null;
		model_go.name = model_go.name + "_" + (!setHostage ? currentWaveIndex : currentHostageWaveIndex) + "-" + index ;
		ModelHP modelHP = model_go.GetComponent<ModelHP>();

		if (modelHP) 
		{
			float HP = LevelData.getNpcHP(current_level_data,npcID);
			modelHP.setDamageHP(LevelData.getNpcAttack(current_level_data,npcID) ,HP);

			if(currentProfileData[6] == 1){
				modelHP.isBoss = true;
				HP *= 0.1f;
				modelHP.setEnemyDamage(HP);
			}
		}

		if(modelHP && modelHP.isPerformDeath){
			GameObject dead_go = ((UnityScript.Lang.Array) NpcModel[npcID + 100])[NpcModelIdx[npcID]] as GameObject;
			modelHP.deadObject = dead_go;
			Vector3 temp_pos = dead_go.transform.localPosition;
			temp_pos.x = -10;
			dead_go.transform.localPosition = temp_pos;
			dead_go.transform.parent = null;
			dead_go.name = dead_go.name + "_" + (!setHostage ? currentWaveIndex : currentHostageWaveIndex) + "-" + index ;
			dead_go.SetActive(false);
		}
		
		model_go.SetActive(false);
		// Advances the pool position so the next call for the same id takes a different model.
		NpcModelIdx[npcID]++;
		return model_go;
	}

	/// <summary>
	/// For every wave id at or above unlimitedWaveIdx, clones one more model per listed NPC id from
	/// a randomly chosen template in NpcModelBase and appends it, inactive, to the NpcModel pool;
	/// death models are cloned from the same template position under id plus 100.
	/// </summary>
	public override void prepareGenerateHuntingUnlimitedNpc()
	{
		if (Debug.isDebugBuild)	Debug.Log("prepareGenerateHuntingUnlimitedNpc");
		
		// The NPC type count sets the size of the per-id counters, so every NPC id must be below
		// it.
		int[] modelIdx = new int[current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]];
		foreach(int id in current_level_waves_id.Keys){
			if(id >= unlimitedWaveIdx){
				foreach(int idx in (UnityScript.Lang.Array)current_level_waves_id[id]){
					int base_wave_index = 0;
					
					UnityScript.Lang.Array hastable = ((UnityScript.Lang.Array)NpcModel[idx]);
					UnityScript.Lang.Array hastable2 = ((UnityScript.Lang.Array)NpcModelBase[idx]);
					
					// With a single template the index stays 0; otherwise every template is
					// equally likely.
					if(hastable2.length > 1)
						base_wave_index = UnityEngine.Random.Range(0, hastable2.length);
					
					GameObject model_go = (GameObject) UnityEngine.Object.Instantiate(hastable2[base_wave_index] as GameObject);
					model_go.name = (hastable2[base_wave_index] as GameObject).name + modelIdx[idx];
					model_go.transform.parent = (hastable2[base_wave_index] as GameObject).transform.parent;
					// Each clone sits one unit further back along z than the previous clone of
					// that id (template z, then z - 1, z - 2), so clones do not overlap.
					model_go.transform.localPosition = new Vector3(0, 0, (hastable2[base_wave_index] as GameObject).transform.localPosition.z - modelIdx[idx]);
					model_go.SetActive(false);
					hastable.Add(model_go);
					ModelHP modelHP = model_go.GetComponent<ModelHP>();
					
					if(modelHP && modelHP.isPerformDeath){
						UnityScript.Lang.Array deadHastable = ((UnityScript.Lang.Array)NpcModel[idx + 100]);
						UnityScript.Lang.Array deadHastable2 = ((UnityScript.Lang.Array)NpcModelBase[idx + 100]);

						GameObject dead_go = (GameObject) UnityEngine.Object.Instantiate(deadHastable2[base_wave_index] as GameObject);
						dead_go.name = (deadHastable2[base_wave_index] as GameObject).name + modelIdx[idx];
						dead_go.transform.parent = (deadHastable2[base_wave_index] as GameObject).transform.parent;
						dead_go.transform.localPosition = new Vector3(0, 0, (deadHastable2[base_wave_index] as GameObject).transform.localPosition.z - modelIdx[idx]);
						dead_go.SetActive(false);
						deadHastable.Add(dead_go);
					}
					
					modelIdx[idx]++;
				}
			}
		}	
	}

	/// <summary>
	/// Called per frame for either the enemy or the hostage stream. The accumulated timer is not
	/// reset here, so an entry spawns once the running time passes its element 0.
	/// </summary>
	public override void generateNpcCheck(bool setHostage)
	{
		if ((setHostage ? generateHostageCount : generateNpcCount) > 0)
		{
			if (setHostage) generateHostageTime += Time.deltaTime; else generateNpcTime += Time.deltaTime;

			Hashtable waves = (Hashtable) current_level_waves_data[!setHostage ? currentWaveIndex - 1 : currentHostageWaveIndex - 1];
			UnityScript.Lang.Array npcEntry = (UnityScript.Lang.Array) waves[setHostage ? HostageIndex[currentHostageIndex] : NpcIndex[currentNpcIndex]];
			
			float generateTime = RuntimeServices.UnboxSingle(npcEntry[0]);
			
			if ((setHostage ? generateHostageTime : generateNpcTime) > generateTime)
			{
				if (Debug.isDebugBuild) Debug.Log("generateNpc setHostage=" + setHostage + ",npcEntry = " + npcEntry);
				
				int[] currentProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, RuntimeServices.UnboxInt32(npcEntry[1])));
				int specialNpcAIType = currentProfileData[(int)NPC_PROFILE_POS.AI_TYPE];
				currentNPCType = nextNPCType;
				nextNPCType = currentProfileData[0];

				// -3 tells setNpcAI to resolve the spawn point from the entry itself; later
				// members of a group get the first member's point instead.
				int pointIdx = -3;
				if(checkSpecialNpc(specialNpcAIType)){
					if (Debug.isDebugBuild)	Debug.LogWarning("generateNpcCheck specialNpcAIType = " + specialNpcAIType);
					switch(specialNpcAIType){
						// A group of three consecutive entries. Each generateNpc call advances
						// currentNpcIndex, so re-reading the entry picks the next member. If the
						// first fails, its negative point is passed on and the other two fail as
						// well.
						case 1:
							pointIdx = generateNpc(setHostage, pointIdx, npcEntry);
							waves = (Hashtable)current_level_waves_data[(!setHostage ? currentWaveIndex - 1 : currentHostageWaveIndex - 1)];
							npcEntry = (UnityScript.Lang.Array) waves[setHostage ? HostageIndex[currentHostageIndex] : NpcIndex[currentNpcIndex]];
							
							generateNpc(setHostage, pointIdx, npcEntry);
							
							waves = (Hashtable)current_level_waves_data[(!setHostage ? currentWaveIndex - 1 : currentHostageWaveIndex - 1)];
							npcEntry = (UnityScript.Lang.Array) waves[setHostage ? HostageIndex[currentHostageIndex] : NpcIndex[currentNpcIndex]];
							
							generateNpc(setHostage, pointIdx, npcEntry);
							
							// On success the three newest objects are the bike, rider and gunner,
							// in that order, linked to each other.
							if(pointIdx >= 0){
								AI_MOTORCYCLE motorCycle = ((AI_MOTORCYCLE)NpcObject[currentNpcIndex-3].GetComponent(typeof(AI_MOTORCYCLE)));
								AI_MOTOR_RIDER motorRider = ((AI_MOTOR_RIDER)NpcObject[currentNpcIndex-2].GetComponent(typeof(AI_MOTOR_RIDER)));
								AI_MOTOR_GUNNER motorGunner = ((AI_MOTOR_GUNNER)NpcObject[currentNpcIndex-1].GetComponent(typeof(AI_MOTOR_GUNNER)));
								
								motorCycle.setRider(motorRider);
								motorCycle.setGunner(motorGunner);
								
								motorRider.setMotorcycle(motorCycle);
								motorGunner.setMotorcycle(motorCycle);
							}
							break;
						// A kidnapper and hostage pair; the hostage is moved to the Enemy layer.
						case 4:
							pointIdx = generateNpc(setHostage, pointIdx, npcEntry);
							waves = (Hashtable)current_level_waves_data[(!setHostage ? currentWaveIndex - 1 : currentHostageWaveIndex - 1)];
							npcEntry = (UnityScript.Lang.Array) waves[setHostage ? HostageIndex[currentHostageIndex] : NpcIndex[currentNpcIndex]];
							generateNpc(setHostage, pointIdx, npcEntry);
							
							if(pointIdx >= 0){
								AI_KIDNAPPER_LIFT kidnapperAI = ((AI_KIDNAPPER_LIFT)NpcObject[currentNpcIndex-2].GetComponent(typeof(AI_KIDNAPPER_LIFT)));
								AI_HOSTAGE_KIDNAPPED hostageAI = ((AI_HOSTAGE_KIDNAPPED)NpcObject[currentNpcIndex-1].GetComponent(typeof(AI_HOSTAGE_KIDNAPPED)));
								NpcObject[currentNpcIndex-1].layer = LayerMask.NameToLayer("Enemy");
								
								kidnapperAI.setHostage(hostageAI);
								hostageAI.setKidnapper(kidnapperAI);
							}
							break;
						case 7:
							generateNpc(setHostage, pointIdx, npcEntry);
							break;
						// Boss types: the boss HP script is captured and the boss warning display
						// starts from zero.
						case 12:
						case 13:
						case 14:
						case 15:
							generateNpc(setHostage, pointIdx, npcEntry, true);
							showBossWarring = true;
							BossWarringPass = 0;
							BossWarringCount = 0;
							gui_gameModeTexture2[4].gameObject.SetActive(true);
							gui_gameModeText2[4].gameObject.SetActive(true);
							updateGUI();
							isBossAlive = true;
							break;
					}
				}else{
					generateNpc(setHostage, pointIdx, npcEntry);
				}
			}
		}
	}

	public override int generateNpc(bool setHostage, int _pointIdx, UnityScript.Lang.Array npcEntry)
	{
		return generateNpc(setHostage, _pointIdx, npcEntry, false);
	}

	/// <summary>
	/// A negative alive count is reset to 0 before use. The pending count always drops by one and
	/// the index always advances, even when setNpcAI fails; a failed NPC and its death model are
	/// destroyed and updateLeft is called instead of raising the alive count. Returns the spawn
	/// point, negative on failure.
	/// </summary>
	public override int generateNpc(bool setHostage, int _pointIdx, UnityScript.Lang.Array npcEntry, bool getHPScript)
	{
		if ((setHostage ? currentHostageCount : currentNpcCount) < 0)
		if (setHostage) currentHostageCount = 0; else currentNpcCount = 0;

		GameObject model_go = !setHostage ? NpcObject[currentNpcIndex] : HostageObject[currentHostageIndex];
		ModelHP modelHP = null;
		
		if(getHPScript){
			HP_Boss = model_go.GetComponent<ModelHP>();
		}

		if(isBigHeadMode){
			modelHP = model_go.GetComponent<ModelHP>();
			// Passes the time left in big-head mode so a newly spawned NPC ends the mode together
			// with those already alive.
			if(modelHP)
				modelHP.setBigHeadMode(bigHeadTime - bigHeadTimeCnt);
		}

		int pointIdx = setNpcAI(model_go, npcEntry, _pointIdx, !setHostage ? currentWaveIndex : currentHostageWaveIndex);
		if (pointIdx >= 0)
		{
			Animator anim = model_go.GetComponent<Animator>();
			if(anim) anim.enabled = true;
			model_go.SetActive(true);
			if (setHostage) currentHostageCount++; else currentNpcCount++;
		}
		else
		{
			if (Debug.isDebugBuild) Debug.LogError("generateNpc Failed! ");
			modelHP = model_go.GetComponent<ModelHP>();
			if(modelHP) UnityEngine.Object.Destroy(modelHP.deadObject);
			UnityEngine.Object.Destroy(model_go);
			updateLeft(setHostage);
		}

		if (setHostage)
		{
			generateHostageCount--;
			currentHostageIndex++;
		}
		else
		{
			generateNpcCount--;
			currentNpcIndex++;
		}
		
		if (Debug.isDebugBuild) Debug.Log(!setHostage ? "generateNpc generateNpcCount = " + generateNpcCount : "generateHostage generateHostageCount = " + generateHostageCount);
		
		return pointIdx;
	}

	/// <summary>
	/// Resolves the spawn point, picks an AI variant for the profile's AI type, adds that component
	/// by name and configures it, then adds the variant's second component. Returns the point, or a
	/// negative value if none is usable, in which case nothing is added.
	/// </summary>
	public override int setNpcAI(GameObject model_go, UnityScript.Lang.Array npcData, int _pointIdx, int waveIndex)
	{
		int[] currentProfileData = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data,RuntimeServices.UnboxInt32(npcData[1])));
		int NpcAIType = currentProfileData[(int)NPC_PROFILE_POS.AI_TYPE];

		if (Debug.isDebugBuild) Debug.Log("setNpcAI NpcAIType = " + NpcAIType);
		
		// With -3 the point comes from entry element 2, or from setNpcPoint in dynamic mode; any
		// other value is used as given.
		int pointIdx = RuntimeServices.UnboxInt32(_pointIdx == -3 ? (!ConstInstance.dynamicMode ? npcData[2] : setNpcPoint(RuntimeServices.UnboxInt32(npcData[1]), waveIndex)) : _pointIdx);
			
		if (Debug.isDebugBuild) Debug.Log("setNpcAI pointIdx = " + pointIdx);


		if (pointIdx < 0)
		{
			if (Debug.isDebugBuild) Debug.LogError("Error! 無法找到可用出兵點: " + pointIdx);
			return pointIdx;
		}

		int idx = 0;
		
		// Types 0 (regular) and 6 (shield) pick among the AI ids the waypoint's flags allow. The
		// log prints the point as its value divided by 100 and its remainder.
		if (NpcAIType == 0 || NpcAIType == 6)
		{
			EnemyWayPoint wayPoint = EnemyWayPoint.Find(pointIdx) as EnemyWayPoint;
			if (!wayPoint)
			{
				if (Debug.isDebugBuild) Debug.LogError("Error! 已經找不到這個出兵點 : " + (pointIdx / 100) + "-" + (pointIdx % 100));
				return -1;
			}
			
			if (NpcAIType == 0 && wayPoint.flags_AI_Type == 0)
			{
				if (Debug.isDebugBuild) Debug.LogError("Error! 這一點沒有設定可用的一般敵兵AI種類 : " + (pointIdx / 100) + "-" + (pointIdx % 100));
				return -1;
			}
			if (NpcAIType == 6 && wayPoint.flags_AI_Type_Shield == 0)
			{
				if (Debug.isDebugBuild) Debug.LogError("Error! 這一點沒有設定可用的盾牌兵AI種類 : " + (pointIdx / 100) + "-" + (pointIdx % 100));
				return -1;
			}
			
			UnityScript.Lang.Array AIAvailableArray = EnemyWayPoint.filterAIType(NpcAIType == 0 ? wayPoint.flags_AI_Type : wayPoint.flags_AI_Type_Shield);
			if (AIAvailableArray.length > 0)
			{
				int[] tempAIArray = new int[AIAvailableArray.length];
				int[] AIRandomArray = new int[AIAvailableArray.length];
				int idxRunAttack = -1;
				
				// tempAIArray keeps the allowed ids; AIRandomArray starts as one slot per
				// position, giving equal odds.
				foreach (int avIdx in AIAvailableArray)
				{
					tempAIArray[idx] = avIdx;
					AIRandomArray[idx] = idx;
						
					if (NpcAIType == 0 && avIdx == 4)
						idxRunAttack = idx;
					
					idx++;
				}
				
				// 跑攻類型出現機率，只有一般敵兵，盾盾牌兵暫不設定機率
				if (NpcAIType == 0 && idxRunAttack != -1)
				{
					int current_level = getRunAttackNumber(currentProfileData, NpcAIType);
					// 不是全部都出現跑步攻擊
					if (current_level != 100)
					{
						if (Debug.isDebugBuild) Debug.LogWarning("setNpcAI 一般敵兵跑攻啟用機率 = " + current_level);
						if (Debug.isDebugBuild) Debug.LogWarning("setNpcAI 出兵點AI數量 = " + idx);
						if (Debug.isDebugBuild) Debug.LogWarning("setNpcAI 跑攻AI索引值 = " + idxRunAttack);
						AIRandomArray = new int[idx * 100];
						int tempIdx = 0;

						for (int i = 0; i < idx; i++)
						{
							int roadAtkNum = Mathf.Min(idx * 100, (i != idxRunAttack ? (tempIdx + 100 + ((100 - current_level) / (idx - 1))) : tempIdx + current_level));
							if (Debug.isDebugBuild) Debug.LogWarning("setNpcAI i,隨機種子數量 = " + i +"," + roadAtkNum);
							for (; tempIdx < roadAtkNum; tempIdx++)
								AIRandomArray[tempIdx] = i;
							
							if (tempIdx == AIRandomArray.Length) break;
						}
					}
				}
				// After shuffling, the first slot decides the position, and its AI id goes through
				// Util.getPowerof2 to give the index used in NPC_AI_NAME.
				AIRandomArray = Paladin.Util.Utility.Shuffle(AIRandomArray);
				if (Debug.isDebugBuild) Debug.Log("setNpcAI NpcAI ID = " + tempAIArray[AIRandomArray[0]]);
								
				idx = Util.getPowerof2(tempAIArray[AIRandomArray[0]]);
			}
			else
			{
				if (Debug.isDebugBuild) Debug.LogError("Error! 無法解析出可用的AI種類 : " + (pointIdx / 100) + "-" + (pointIdx % 100));
				return -1;
			}
		}
		else if (NpcAIType == 11 || NpcAIType == 16)
		{
			int Type = currentProfileData[(int)NPC_PROFILE_POS.AI_DATA]/100;
			int ID = currentProfileData[(int)NPC_PROFILE_POS.AI_DATA]%100;
			if(LevelData.NPC_AI_DATA[Type][ID].Length == 2)
			{
				// 跑攻類型出現機率
				int runAttackNum = getRunAttackNumber(currentProfileData, NpcAIType);
				if (runAttackNum != 100 && Debug.isDebugBuild) Debug.LogWarning("setNpcAI 直升機/四軸飛行器跑攻啟用機率 = " + runAttackNum);
				// With two variants, variant 1 is chosen with chance runAttackNum / 200, so 100
				// gives an even split; otherwise every variant is equally likely. Other AI types
				// keep variant 0.
				idx = UnityEngine.Random.Range(0, 200) >= runAttackNum ? 0 : 1;
			}
			else
			idx = UnityEngine.Random.Range(0, LevelData.NPC_AI_DATA[Type][ID].Length);
		}
		
		if (Debug.isDebugBuild) Debug.Log("setNpcAI NpcAI name = " + LevelData.NPC_AI_NAME[NpcAIType][idx * 2]);
		
		// NPC_AI_NAME holds two component names per variant: at idx * 2 the AI_Base component
		// configured here, and at idx * 2 + 1 a second one added last.
		NpcAI = model_go.AddComponent(LevelData.NPC_AI_NAME[NpcAIType][idx * 2]) as AI_Base;
		if (Debug.isDebugBuild) Debug.Log("setNpcAI NpcAI = " + NpcAI);
		
		// Profile fields 3 to 5 set whether the NPC can be flashed and its minimum flash time and
		// time reduction.
		NpcAI.isflashable = currentProfileData[3] == 1;
		NpcAI.flashedTimeMin = currentProfileData[4];
		NpcAI.flashedTimeReduction = currentProfileData[5];

		if (Debug.isDebugBuild) Debug.Log("setNpcAI isflashable = " + NpcAI.isflashable
		                                  + ",flashedTimeMin = " + NpcAI.flashedTimeMin
		                                  + ",flashedTimeReduction = " + NpcAI.flashedTimeReduction);

		NpcAI.NpcID = RuntimeServices.UnboxInt32(npcData[1]);
		
		NpcAI.setProfile(LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data,RuntimeServices.UnboxInt32(npcData[1]))));
		NpcAI.setAIData(idx);
		NpcAI.setWayPoint(pointIdx);
		NpcAI.setDynamic(ConstInstance.dynamicMode);
		NpcAI.setWaveAttackHostageWeight(current_level_data[11]);
		model_go.AddComponent(LevelData.NPC_AI_NAME[NpcAIType][idx * 2 + 1]);
		
		return pointIdx;
	}

	public override void killNpc(GameObject gameObject, bool updateKill, bool isGunShot)
	{
		killNpc(gameObject, updateKill, isGunShot, false, false,false);
	}

	public override void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot)
	{
		killNpc(gameObject, updateKill, isGunShot, isHeadShot, false,false);
	}

	public override void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed)
	{
		killNpc(gameObject, updateKill, isGunShot, isHeadShot, isFlashed,false);
	}

	/// <summary>
	/// The other overloads call this one with the missing flags false. A hostage-layer object in
	/// hostage mode lowers the hostage counters, anything else the enemy counters; the flag records
	/// the removal as a kill, not an escape. In hunting mode each kill extends the combo.
	/// </summary>
	public override void killNpc(GameObject gameObject, bool updateKill, bool isGunShot, bool isHeadShot, bool isFlashed, bool isMGL){
		if (Debug.isDebugBuild) Debug.Log(gameObject.name + " be killed!");

		if (isHostageMode && gameObject.layer == LayerMask.NameToLayer("Hostage"))
		{
			currentHostageCount--;
			isLastHostageErase = false;
			updateLeft(true);
		}
		else
		{
			currentNpcCount--;
			updateLeft(false);
			isLastErase = false;
		}
		
		if (isHuntingMode)
			currentHuntingCombo++;
		
		this.updateKill(gameObject, updateKill, isGunShot, isHeadShot, isFlashed, isMGL);
	}


	/// <summary>
	/// Handles an NPC that escaped. It lowers the same counters as killNpc but marks the removal as
	/// an escape. In hunting mode it counts a missed prey, keeps the best combo and resets the
	/// current one. Otherwise an escaping civilian or hostage adds one to mission event counter 12.
	/// </summary>
	public override void eraseNpc(GameObject gameObject)
	{
		if (Debug.isDebugBuild) Debug.Log(gameObject.name + " run away!!");
		if (isHostageMode && gameObject.layer == LayerMask.NameToLayer("Hostage"))
		{
			currentHostageCount--;
			isLastHostageErase = true;
			updateLeft(true);
		}
		else
		{
			currentNpcCount--;
			updateLeft(false);
			isLastErase = true;
		}
		
		if (isHuntingMode)
		{
			preyMissCnt++;
			doUIAnimation1();
			bestHuntingCombo = Mathf.Max(bestHuntingCombo, currentHuntingCombo);
			currentHuntingCombo = 0;
		}
		else
		{
			AI_CIVILIAN_BASE civilian = ((AI_CIVILIAN_BASE)gameObject.GetComponent(typeof(AI_CIVILIAN_BASE)));
			AI_HOSTAGE_BASE hostage = ((AI_HOSTAGE_BASE)gameObject.GetComponent(typeof(AI_HOSTAGE_BASE)));
			if (civilian || hostage)
				ConstInstance.missionEventAct[12] += 1;
		}
		isLastGunEnemy = false;
	}
}
