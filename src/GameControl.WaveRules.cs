/*
 * Spreads a level's NPC indices over its waves under wave-start, model-count and weight rules,
 * then spawns each wave when it begins. The set*toWave methods place one unit at a time. Each
 * shuffles the wave ids and takes the first wave that passes chectWaveLimit and checkModelLimit,
 * flags the index in usedModel for that wave and appends it to current_level_waves_id. setNextWave
 * advances the enemy or hostage counters, counts the wave's units, pre-generates their objects and
 * records them through addUpWaveGameObject. prepareGenerateAllNpc clones one model for each
 * appearance of an index in any wave, then deactivates or destroys the base models.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Paladin.Util;

public partial class GameControl : GameControlBase
{
	public override bool checkStartWave (int waveID, int newNpcIdx)
	{
		int start = LevelData.getNpcWaveStart(current_level_data, newNpcIdx);
		int[] npc_profile_data = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, newNpcIdx));
		int AI_TYPE = npc_profile_data[(int)NPC_PROFILE_POS.AI_TYPE];		
		
		if(AI_TYPE == (int)AI.KILLER || AI_TYPE == (int)AI.KILLER_ELITE)
		{
			// Killer types may not start before their start wave, and are also kept out of the
			// last wave, whose index is the wave count - 1. Other types only check the start wave.
			if(waveID < start || waveID == current_level_data[LEVEL_DATA_COL.WAVE_COUNT]-1)
			{
				if(Debug.isDebugBuild) Debug.LogWarning("checkStartWave: Can not set NpcIdx "+ newNpcIdx+" at wave "+ waveID+"(Wave Start:"+LevelData.getNpcWaveStart(current_level_data, newNpcIdx) +")");
				return false;
			}
		}
		else
		{
			if(waveID < start)
			{
				if(Debug.isDebugBuild) Debug.LogWarning("checkStartWave: Can not set NpcIdx "+ newNpcIdx+" at wave "+ waveID+"(Wave Start:"+LevelData.getNpcWaveStart(current_level_data, newNpcIdx) +")");		
				return false;
			}
		}
		// Example with a start wave of 2 and 5 waves: a killer type passes at waves 2 and 3 and
		// fails at 4 (the last wave). Any other type passes at waves 2, 3 and 4.
		return true;
	}
	/// <summary>
	/// Scans every NPC index from 0 to the NPC type count - 1 and compares its weight against the
	/// wave limit column.
	/// </summary>
	public override void checkNpcWeight()
	{
		int tempWeight = 0;
		for (int i = 0; i < current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]; i++)
		{
			tempWeight = LevelData.getNpcWeight(current_level_data, i);
			
			// This only logs in debug builds. An NPC heavier than the wave limit is not rejected
			// here.
			if(tempWeight > current_level_data[LEVEL_DATA_COL.WAVE_LIMIT])
			{
				if(Debug.isDebugBuild) Debug.LogError("NPC Index "+ i+" weight("+ tempWeight +") must smaller than wave limit("+ current_level_data[LEVEL_DATA_COL.WAVE_LIMIT] +")");		
			}
		}
	}
	/// <summary>
	/// usedModel[waveID] holds a flag per NPC index, with 1 meaning that index's model is already
	/// in the wave. An index that is already flagged passes at once because it adds no new model.
	/// Otherwise the wave fails once its number of distinct models reaches the model limit. Example
	/// with a limit of 3 and indices 0, 2 and 5 flagged: index 2 passes and index 4 fails.
	/// </summary>
	public override bool checkModelLimit (int waveID, int newNpcIdx)
	{
		if((usedModel[waveID] as int[])[newNpcIdx] == 1)//避免setMotorcycle,setKidnapper,setHostage已設定過同一個Model在同一個Wave
			return true;
		if(getModelCount(waveID) >= current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT])
		{
			if(Debug.isDebugBuild) Debug.Log("checkModelLimit: Wave "+waveID +" has up to ModelLimit = "+current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT]);		
			return false;
		}
		return true;
	}
	public override int getModelCount(int waveID)
	{
		// Only entries equal to exactly 1 are counted as models in use.
		int[] waveModels = usedModel[waveID] as int[];
		int c = 0;
		for (int i = 0; i < waveModels.Length; i++)
		{
			if(waveModels[i] == 1)c++;
		}
		return c;
	}
	/// <summary>
	/// Only logs, like checkNpcWeight. For special AI types it compares each NPC's weight against
	/// the wave model limit, not the wave limit. It also warns when a motorcycle's weight is not 3
	/// or a kidnapper's weight is not 2.
	/// </summary>
	public override void checkSpecialModelLimit()
	{
		int[] status = null;
		int AI_TYPE;
		for (int i = 0; i < current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]; i++)
		{
			status = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, i));
			AI_TYPE = status[AIStatus.Type];
			
			// The filter means the switch only ever sees the seven special types. Hostage is one
			// of them but goes unchecked.
			if(checkSpecialNpc(AI_TYPE))
			switch (AI_TYPE) {
				case (int)AI.MOTORCYCLE:
					if(current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT] < LevelData.getNpcWeight(current_level_data, i))
						if(Debug.isDebugBuild) Debug.LogError("checkSpecialModelLimit() wave model limit("+current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT]+") must equal or larger than MOTORCYCLE idx "+ i +" model("+ LevelData.getNpcWeight(current_level_data, i)+")");		
					if(LevelData.getNpcWeight(current_level_data, i) != 3)
						if(Debug.isDebugBuild) Debug.LogWarning("checkSpecialModelLimit() AI.MOTORCYCLE should set weight to 3!");		
					break;
				case (int)AI.KIDNAPPER:
					if(current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT] < LevelData.getNpcWeight(current_level_data, i))
						if(Debug.isDebugBuild) Debug.LogError("checkSpecialModelLimit() wave model limit("+current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT]+") must equal or larger than KIDNAPPED idx "+ i +" model("+ LevelData.getNpcWeight(current_level_data, i)+")");		
					if(LevelData.getNpcWeight(current_level_data, i) != 2)
						if(Debug.isDebugBuild) Debug.LogWarning("checkSpecialModelLimit() AI.KIDNAPPER should set weight to 2!");		
					break;
				case (int)AI.HOSTAGE:
//				no checking
					break;
				case (int)AI.BOSS_BACKUP:
				case (int)AI.BOSS_FREEZE:
				case (int)AI.BOSS:
				case (int)AI.BOSS_REVERSE:
					if(current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT] < LevelData.getNpcWeight(current_level_data, i))
						if(Debug.isDebugBuild) Debug.LogError("checkSpecialModelLimit() wave model limit("+current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT]+") must equal or larger than Boss idx "+ i +" model("+ LevelData.getNpcWeight(current_level_data, i)+")");		
					break;
			}
		}
	}
	public override bool checkSpecialNpc(int AIType)
	{
		return 
			AIType == (int)AI.MOTORCYCLE ||
			AIType == (int)AI.KIDNAPPER ||
			AIType == (int)AI.HOSTAGE ||
			AIType == (int)AI.BOSS_BACKUP || 
			AIType == (int)AI.BOSS_FREEZE ||
			AIType == (int)AI.BOSS ||
			AIType == (int)AI.BOSS_REVERSE;
	}
	/// <summary>
	/// Each call reshuffles the waves on its own, so copies of one index may land in the same wave
	/// or in different ones. A count of zero or less places nothing.
	/// </summary>
	public override void setMotorcycletoWave(int NpcIdx, int NpcCount)
	{
		for(int i = 0; i < NpcCount; i++) setMotorcycletoWave(NpcIdx);
	}
	public override void setMotorcycletoWave(int NpcIdx)
	{
		// The wave ids 0 to count - 1 are shuffled so that the first acceptable wave found is a
		// random one.
		int[] waveIdArray = new int[current_level_data[LEVEL_DATA_COL.WAVE_COUNT]];
		int i = 0;
		for (; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
		{
			waveIdArray[i] = i;
		}
		waveIdArray = Utility.Shuffle(waveIdArray);
		Array waveNpcIDs = null;
		int partnerIdx;
		i = 0;
		for (; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
		{
			// Only the first wave in shuffled order that passes both checks is used, because the
			// break below stops the search after one placement.
			if(chectWaveLimit(waveIdArray[i], NpcIdx) && checkModelLimit(waveIdArray[i], NpcIdx))
			{
				(usedModel[waveIdArray[i]] as int[])[NpcIdx] = 1;
				waveNpcIDs = (current_level_waves_id[waveIdArray[i]] as Array);
				waveNpcIDs.Add(NpcIdx);//主體
				
				// The Equipment1 value is used as another NPC index and added to the same wave. It
				// is added only while that index's remaining count is above zero, and the
				// decrement stops it from being used beyond its count. If none are left, the body
				// stays placed without this partner.
				partnerIdx = LevelData.getNpcEquipment1(current_level_data, NpcIdx);
				if(LevelData.getNpcCount(current_level_data, partnerIdx) > 0)
				{
					(usedModel[waveIdArray[i]] as int[])[partnerIdx] = 1;
					waveNpcIDs.Add(partnerIdx);
					LevelData.decreaseNpcCount(current_level_data, partnerIdx);
					if(Debug.isDebugBuild) 
						Debug.LogWarning("setMotorcycle Equipment1 extraIdx Count="+LevelData.getNpcCount(current_level_data, partnerIdx));
				}
				else 
					if(Debug.isDebugBuild) 
						Debug.LogError("setMotorcycle Equipment1 extraIdx "+partnerIdx+" is not enought to set!");
				
				partnerIdx = LevelData.getNpcEquipment2(current_level_data, NpcIdx);
				if(LevelData.getNpcCount(current_level_data, partnerIdx) > 0)
				{
					(usedModel[waveIdArray[i]] as int[])[partnerIdx] = 1;
					waveNpcIDs.Add(partnerIdx);
					LevelData.decreaseNpcCount(current_level_data, partnerIdx);
					if(Debug.isDebugBuild) 
						Debug.LogWarning("setMotorcycle Equipment2 Count="+LevelData.getNpcCount(current_level_data, partnerIdx));
				}
				else 
					if(Debug.isDebugBuild) 
						Debug.LogError("setMotorcycle Equipment2 extraIdx "+partnerIdx+" is not enought to set!");
				break;
			}
		}
		// If the loop ran out without a break, i equals the wave count and no wave took the unit.
		// Otherwise waveIdArray[i] is the wave that was chosen.
		if(Debug.isDebugBuild && i == current_level_data[LEVEL_DATA_COL.WAVE_COUNT]) 
			if(Debug.isDebugBuild) Debug.LogWarning("setMotorcycle NpcIdx "+NpcIdx+" can not set to any Wave");		//Hint:能設定此NpcIdx的最後一波都有設定到Model個數上限
		if(Debug.isDebugBuild && i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]) 
			Debug.Log("setMotorcycle NpcIdx,Rider,Shooter: "+NpcIdx+","+ LevelData.getNpcEquipment1(current_level_data, NpcIdx) +","+ LevelData.getNpcEquipment2(current_level_data, NpcIdx) +" at wave "+waveIdArray[i]);
	}
	public override void setKidnappertoWave(int NpcIdx, int NpcCount)
	{
		for(int i = 0; i < NpcCount; i++) setKidnappertoWave(NpcIdx);
	}
	/// <summary>
	/// Works like the motorcycle placement, but with only the Equipment2 partner.
	/// </summary>
	public override void setKidnappertoWave(int NpcIdx)
	{
		int[] waveIdArray = new int[current_level_data[LEVEL_DATA_COL.WAVE_COUNT]];
		int i = 0;
		for (; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
		{
			waveIdArray[i] = i;
		}
		waveIdArray = Utility.Shuffle(waveIdArray);
		Array waveNpcIDs = null;
		int partnerIdx;
		i = 0;
		for (; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
		{
			if(chectWaveLimit(waveIdArray[i], NpcIdx) && checkModelLimit(waveIdArray[i], NpcIdx))
			{
				(usedModel[waveIdArray[i]] as int[])[NpcIdx] = 1;
				waveNpcIDs = (current_level_waves_id[waveIdArray[i]] as Array);
				waveNpcIDs.Add(NpcIdx);//主體
				
				partnerIdx = LevelData.getNpcEquipment2(current_level_data, NpcIdx);
				if(LevelData.getNpcCount(current_level_data, partnerIdx) > 0)
				{
					(usedModel[waveIdArray[i]] as int[])[partnerIdx] = 1;
					waveNpcIDs.Add(partnerIdx);
					LevelData.decreaseNpcCount(current_level_data, partnerIdx);
					if(Debug.isDebugBuild) 
						Debug.LogWarning("setKidnappertoWave extraIdx Count="+LevelData.getNpcCount(current_level_data, partnerIdx));
				}
				else 
					if(Debug.isDebugBuild) 
						Debug.LogError("setKidnappertoWave Equipment2 extraIdx "+partnerIdx+" is not enought to set!");
				break;
			}
		}
		if(Debug.isDebugBuild && i == current_level_data[LEVEL_DATA_COL.WAVE_COUNT]) if(Debug.isDebugBuild) 
			Debug.LogWarning("NpcIdx "+NpcIdx+" can not set to any Wave");		//Hint:能設定此NpcIdx的最後一波都有設定到Model個數上限
	}
	
	/// <summary>
	/// The first pass is fixed, not random. It puts one copy in each wave from the start wave
	/// upward until NpcCount is reached, and it checks neither wave nor model limits. Example with
	/// 5 waves, a start wave of 3 and NpcCount of 4: waves 3 and 4 get one copy each, count becomes
	/// 2, and the last two copies go through the random single placement.
	/// </summary>
	public override void setHostagetoWave(int NpcIdx, int NpcCount)
	{
		Array waveNpcIDs = null;
		int count = 0;
		int waveStart = LevelData.getNpcWaveStart(current_level_data, NpcIdx);
		for (int i = 0; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
		{
			if(count < NpcCount && i >= waveStart)
			{
				(usedModel[i] as int[])[NpcIdx] = 1;
				waveNpcIDs = (current_level_waves_id[i] as Array);
				waveNpcIDs.Add(NpcIdx);//主體
				count++;
			}
		}
		int j = count;
		// Unlike the first pass, these leftover placements do check chectWaveLimit and
		// checkModelLimit.
		for(; j < NpcCount; j++) setHostagetoWave(NpcIdx);
	}
	public override void setHostagetoWave(int NpcIdx)
	{
		int[] waveIdArray = new int[current_level_data[LEVEL_DATA_COL.WAVE_COUNT]];
		int i = 0;
		for (; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
		{
			waveIdArray[i] = i;
		}
		waveIdArray = Utility.Shuffle(waveIdArray);
		Array waveNpcIDs = null;
		i = 0;
		for (; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
		{
			if(chectWaveLimit(waveIdArray[i], NpcIdx) && checkModelLimit(waveIdArray[i], NpcIdx))
			{
				(usedModel[waveIdArray[i]] as int[])[NpcIdx] = 1;
				waveNpcIDs = (current_level_waves_id[waveIdArray[i]] as Array);
				waveNpcIDs.Add(NpcIdx);//主體
				break;
			}
		}
		if(Debug.isDebugBuild && i == current_level_data[LEVEL_DATA_COL.WAVE_COUNT]) 
			if(Debug.isDebugBuild) Debug.LogWarning("NpcIdx "+NpcIdx+" can not set to any Wave");		//Hint:能設定此NpcIdx的最後一波都有設定到Model個數上限
	}
	/// <summary>
	/// Adds the index straight to its start wave. It does no limit checks and sets no usedModel
	/// flag, so later checkModelLimit calls for that wave do not count it.
	/// </summary>
	public override void setBosstoWave(int NpcIdx)
	{
		Array waveNpcIDs = null;
		waveNpcIDs = (current_level_waves_id[LevelData.getNpcWaveStart(current_level_data, NpcIdx)] as Array);
		waveNpcIDs.Add(NpcIdx);//主體
		if(Debug.isDebugBuild) Debug.LogWarning("setBosstoWave "+LevelData.getNpcWaveStart(current_level_data, NpcIdx));
	}
	//可能套用在任何AI
	public override int[] resetNpctoWave(int[] NpcArray, int swapIdx, int start)//根據wave重新調整數序
	{
		// swapIdx serves both as the wave id given to checkStartWave and as the array position to
		// fill. The first entry from start onward that may begin at that wave is swapped into that
		// position, changing the caller's array in place. Example with [7, 3, 9], swapIdx 0 and
		// start 1: if 3 fails and 9 passes, the result is [9, 3, 7]. If no entry passes, the array
		// comes back unchanged.
		for (int i = start; i < NpcArray.Length; i++) 
		{
			if(checkStartWave(swapIdx, NpcArray[i]))
			{
				if(Debug.isDebugBuild) Debug.Log("resetNpc: Swap NpcID "+NpcArray[swapIdx] +" to "+NpcArray[i]);		
				int temp = NpcArray[swapIdx];
				NpcArray[swapIdx] = NpcArray[i];
				NpcArray[i] = temp;
				return NpcArray;
			}
		}
		if(Debug.isDebugBuild) Debug.LogWarning("resetNpc: Can not find a legal ID");	
		return NpcArray;
	}
	
	public override bool checkWaveInterval(bool setHostage)
	{
		// When the previous wave's erase flag is already set, no waiting is needed.
		if(setHostage ? isLastHostageErase : isLastErase) return true;
			
		// The time is added after the check, so the call that first pushes the total past the
		// interval still returns false and the next call returns true. Because each call adds
		// Time.deltaTime, the total tracks game time only when it is called once per frame.
		if(waveIntervalPass > waveIntervalTime)
		{
			return true;
		}
		waveIntervalPass = waveIntervalPass + Time.deltaTime;
		return false;
	}
	public override void setNextWave()
	{
		setNextWave(false);
	}
	/// <summary>
	/// Enemy and hostage waves keep separate counters. Each index is incremented here and then used
	/// minus 1, so the first call reads wave 0.
	/// </summary>
	public override void setNextWave(bool setHostage)
	{
		if(setHostage)
		{
			currentHostageIndex = 0;
			currentHostageWaveIndex++;
			generateHostageTime = 0;
			isLastHostageErase = false;
		}
		else
		{
			if(isHuntingMode)
			{
				// The hunting tables are read with the wave index before it is incremented. The
				// interval is divided by 10, so a stored 25 gives 2.5.
				generateOverlap_count = huntingGenerateOverlapCnt[currentWaveIndex];
				isWaveOverlap = (generateOverlap_count>0);			
				waveIntervalTime = huntingWaveIntervalTime[currentWaveIndex]/10.0f;									
			}
			currentNpcIndex = 0;
			currentWaveIndex++;
			generateNpcTime = 0;
			isLastErase = false;
			wavePassTime = 0;
		}
		waveIntervalPass = 0;
		// The list is read at the index minus 1 because the matching counter was already
		// incremented above.
		Array waveNpcIDs = (current_level_waves_id[(setHostage)?currentHostageWaveIndex -1:currentWaveIndex-1] as Array);
		if(setHostage)
		{
			generateHostageCount = getHostageCount(waveNpcIDs, true);
			if(Debug.isDebugBuild) 
				Debug.Log(waveNpcIDs+", generateHostageCount = "+generateHostageCount);
		}
		else
		{
			// In hostage mode, hostages are left out of the enemy count. Otherwise every entry in
			// the wave list is an enemy.
			generateNpcCount = (isHostageMode)?getHostageCount(waveNpcIDs, false):waveNpcIDs.length;
			if(Debug.isDebugBuild) 
				Debug.Log(waveNpcIDs+", generateNpcCount = "+generateNpcCount);
		}
		// Integer math rounds down. Example: 7 NPCs with a value of 30 give 7*30/100 = 2. This
		// line uses generateNpcCount on both paths.
		generateFixPoint_count = generateNpcCount * current_level_data[9]/100;//這個WAVE內會生成在第一個waypoint的人數
		if(Debug.isDebugBuild) Debug.Log("generateFixPoint_count = "+generateFixPoint_count);	
		
		// The remaining counts add on rather than reset, so units left over from earlier waves are
		// kept in the total.
		if(setHostage) LeftHostageCount += generateHostageCount;
		else LeftNpcCount += generateNpcCount;
		
		if(gui_leftCount) gui_leftCount.text = "En:"+LeftNpcCount;
		if(gui_waveCount) gui_waveCount.text = "W:"+currentWaveIndex;
		if(gui_totalEnemy) gui_totalEnemy.text = string.Format("{0:000}", generateTotalNpcCount);
		
		updateGUI();
		if(ConstInstance.dynamicMode)//Static mode use DotMapping table instead
		{
			// With overlapping waves, the waypoint tables shift back one slot so that the two
			// previous waves keep theirs. The current wave then gets a new, empty table.
			if(isWaveOverlap)
			{
				preSecondWaveWayPointCheck = preFirstWaveWayPointCheck;
				preFirstWaveWayPointCheck = WayPointCheck;
			}
			WayPointCheck = new Hashtable();
		}
		int tempNpcIdx = 0;
		if(setHostage)//產生Hostage
		{
			for (int i = 0; i < generateHostageCount; i++) {	
				// The stored index is a position in the wave list, taken from getHostageIndex, and
				// it is the value passed to preGenerateNpc.
				tempNpcIdx = getHostageIndex(waveNpcIDs, i, setHostage);
				HostageObject[i] = preGenerateNpc(tempNpcIdx, setHostage);
				HostageIndex[i] = tempNpcIdx;
				
				addUpWaveGameObject(HostageObject[i]);
			}
		}
		else//產生Enemy
		{
			for (int i = 0; i < generateNpcCount; i++) {	
				// Outside hostage mode every entry counts as an enemy, so the list position is
				// simply i.
				if(isHostageMode)
					tempNpcIdx = getHostageIndex(waveNpcIDs, i, setHostage);
				else tempNpcIdx = i;
				if(Debug.isDebugBuild) 
					Debug.Log(" i : "+i+" , NpcObject.length: "+NpcObject.Length+" , generateNpcCount:"+generateNpcCount);
				NpcObject[i] = preGenerateNpc(tempNpcIdx, setHostage);
				NpcIndex[i] = tempNpcIdx;
				
				addUpWaveGameObject(NpcObject[i]);
			}
		}
	}
	public override void addUpWaveGameObject(GameObject _go)
	{
		// A null object is ignored. When every slot is taken, the object is not recorded and no
		// error is given.
		if(_go == null) return;
		for (int i = 0; i < saveUpWaveEnemyGameObject.Length; i++) {
			// The test uses UnityEngine.Object's bool conversion, so a slot holding a destroyed
			// object counts as empty and is reused.
			if(saveUpWaveEnemyGameObject[i]) continue;//if not empty, continu
			saveUpWaveEnemyGameObject[i] = _go;
			break;
		}
	}
	/// <summary>
	/// With setHostage true it counts hostage entries, and with false it counts every other entry.
	/// This matches the order that getHostageIndex walks.
	/// </summary>
	public override int getHostageCount(Array waveNpcIDs, bool setHostage)
	{
		int c = 0;
		int[] status = null;
		int AI_TYPE;
		for (int i = 0; i < waveNpcIDs.length; i++) {	
			status = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, (int)waveNpcIDs[i]));
			AI_TYPE = status[AIStatus.Type];
			if(setHostage)
			{
				if(AI_TYPE == (int)AI.HOSTAGE) c++;
			}
			else
			{
				if(AI_TYPE != (int)AI.HOSTAGE) c++;
			}
		}
		if(Debug.isDebugBuild) 
			Debug.LogWarning("getHostageCount setHostage="+setHostage+",count="+c);
		return c;
	}
	public override int getHostageIndex(Array waveNpcIDs, int index, bool setHostage)
	{
		int c = 0;
		int[] status = null;
		int AI_TYPE;
		int i;
		// Example with types [KILLER, HOSTAGE, KILLER], setHostage false and index 1: position 0
		// raises c to 1, position 1 is skipped, and position 2 matches c == 1, so the result is 2.
		for (i = 0; i < waveNpcIDs.length; i++) {	
			status = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, (int)waveNpcIDs[i]));
			AI_TYPE = status[AIStatus.Type];
			if(setHostage)
			{
				if(AI_TYPE == (int)AI.HOSTAGE) 
				{
					// This returns the position in the list of the index-th matching unit, not its
					// NPC index. If there is no such unit, it returns waveNpcIDs.length.
					if(c == index) break;
					c++;
				}
			}
			else 
			{
				if(AI_TYPE != (int)AI.HOSTAGE) 
				{
					if(c == index) break;
					c++;
				}
			}
		}
		return i;
	}
	public override void prepareGenerateAllNpc()//產生新N倍的NPC模型及動畫模型-做StationNpc模型複數時使用
	{
		if(Debug.isDebugBuild) Debug.Log("prepareGenerateAllNpc");
		// NPC indices range from 0 to the NPC type count - 1. The array copyCount counts the copies
		// made so far of each index, and that count is used for naming and z offset.
		NpcModelIdx = new int[current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]];	
		// The arrays are indexed by NPC index, so every value in the wave lists must be below the
		// NPC type count.
		int[] copyCount = new int[current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]];
		int w;
		// Hashtable key order is not defined, so the copy numbers are not tied to wave order.
		foreach (var w_key in current_level_waves_id.Keys)
		{
			w = (int)w_key;		
			foreach (int pw in (current_level_waves_id[w] as Array))
			{
				int indexM = 0;//選擇要產生哪一個模型
				Array tempModel = NpcModel[pw] as Array;
				Array tempModelBase = NpcModelBase[pw] as Array;
				// When a base entry holds several models, one is picked at random for each copy.
				// Range with int arguments excludes the upper bound.
				if(tempModelBase.length > 1)//Station can has multi model
					indexM = UnityEngine.Random.Range(0, tempModelBase.length);

				//for Hunting
				GameObject tempGameObject = (GameObject)Object.Instantiate(tempModelBase[indexM] as GameObject);
				// Each copy gets the base model's name plus its copy number and the base model's
				// parent. Its local x and y are zeroed and its z is moved back by the copy number.
				// Example: the third copy of an index gets suffix 2 and a z of the base z minus 2.
				// It starts inactive.
				tempGameObject.name = (tempModelBase[indexM] as GameObject).name+copyCount[pw];
				tempGameObject.transform.parent = (tempModelBase[indexM] as GameObject).transform.parent;//set the same parent with NpcModel[pw]
				tempGameObject.transform.localPosition = new Vector3(0,0,(tempModelBase[indexM] as GameObject).transform.localPosition.z-copyCount[pw]);//modify@20160309.靠攝影機40公尺會有ZFighting現象產生，導致Z軸在-3~3公尺時閃爍
				tempGameObject.SetActive(false);
				
				tempModel.Add(tempGameObject);
				
				//for Hunting ModelHP
				ModelHP tempComponent = tempGameObject.GetComponent<ModelHP>();
				// Copies that have a ModelHP with isPerformDeath set get a companion cloned from
				// key pw+100, using the same indexM. That entry therefore needs at least as many
				// base models as key pw.
				if(tempComponent && tempComponent.isPerformDeath)
				{
					Array tempModelHpModel = NpcModel[pw+100] as Array;
					Array tempModelHpBaseModel = NpcModelBase[pw+100] as Array;
					
					GameObject tempGameObjectHP = (GameObject)Object.Instantiate(tempModelHpBaseModel[indexM] as GameObject);
					tempGameObjectHP.name = (tempModelHpBaseModel[indexM] as GameObject).name+copyCount[pw];
					tempGameObjectHP.transform.parent = (tempModelHpBaseModel[indexM] as GameObject).transform.parent;
					tempGameObjectHP.transform.localPosition = new Vector3(0,0,(tempModelHpBaseModel[indexM] as GameObject).transform.localPosition.z-copyCount[pw]);
					tempGameObjectHP.SetActive(false);
					
					tempModelHpModel.Add(tempGameObjectHP);
				}
				
				copyCount[pw]++;
			}
		}
		//deactive all used NPC
		if(isHuntingMode)//modify@20160309...All hunting model always be keep
		{
			//close all Npc under HuntingNode
			int tempKey;
			Array wave;
			GameObject go;
			// Hunting mode keeps the base models, including the +100 ones, but deactivates them.
			// The clones made above are left as they are.
			foreach (var wKey in NpcModelBase.Keys)//真正可生成的敵人，for Hunting ModelHP
			{
				tempKey = (int)wKey;
				wave = NpcModelBase[tempKey] as Array;
				
				go = null;
				for(int j = 0; j < wave.length; j++)
				{
					go = wave[j] as GameObject;
					go.SetActive(false);
				}
			}
		}
		else//destroy all Npc under HuntingNode
		{
			Array wave;
			GameObject go;
			// Outside hunting mode every base model is destroyed and each base list is cleared, so
			// only the clones remain to spawn from.
			foreach (var wKey in NpcModelBase.Keys)//真正可生成的敵人，for Hunting ModelHP
			{
				wave = NpcModelBase[wKey] as Array;
				
				go = null;
				for(int j = 0; j < wave.length; j++)
				{
					go = wave[j] as GameObject;
					Object.Destroy(go);
				}
				wave.Clear();
			}
		}
	}
}
