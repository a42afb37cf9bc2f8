/*
 * Builds the enemy lineup for every wave of the current level from the flat integer table in
 * current_level_data. InitWaves loads one idle template model per NPC type under a shared root
 * object, places special groups, spreads the normal NPCs across waves, then gives each entry a
 * spawn time and, outside dynamic mode, a waypoint. The result is stored in
 * current_level_waves_data as a table per wave. In hunting mode the wave contents come from
 * per-wave format rows drawn from a shared random pool; otherwise setNpctoWave, chectWaveLimit and
 * checkModelLimit place each NPC in a random wave that still has room. setNpcPoint and checkPoint
 * pick waypoints and record them in WayPointCheck, so calls for one wave share that record.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Paladin.Util;
using Array = UnityScript.Lang.Array;

public partial class GameControl : GameControlBase
{
    /// <summary>
    /// Runs in fixed phases: template models, special group placement, normal or hunting
    /// distribution, shuffling within each wave, then timing and waypoints. Later phases read the
    /// per-wave ID lists that earlier phases fill, so the order of these phases matters.
    /// </summary>
    public override void InitWaves()
    {
        int[] huntingGenerateTime = null;
        Array npcPoints = null;
        Array waveNpcIDs = null;
        int i = 0;
        // Each wave starts with an empty ID list keyed by its wave index; every later phase adds
        // to or reorders these lists.
        for (i = 0; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
            current_level_waves_id.Add(i, new Array());
        int npcTotal = 0;
        GameObject gObj = null;
        // Every loaded template model becomes a child of this root, and each type is placed 5
        // units further back along z than the one before it.
        GameObject root = new GameObject();
        root.name = "NpcModel";
        root.transform.position = new Vector3(55f, 1f, 0f);
        int[] npcProfile = null;
        int NpcCount = 0;
        for (i = 0; i < current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]; i++)
        {
            // npcTotal starts as the sum of the counts of all types, including special ones; the
            // special placement loop below subtracts those again.
            npcTotal += LevelData.getNpcCount(current_level_data, i);
            int npcModel = LevelData.getNpcModel(current_level_data, i);
            string npc_model = Enum.GetName(typeof(MODEL), npcModel);
            int npc_equipment_1 = LevelData.getNpcEquipment1(current_level_data, i);
            int npc_equipment_2 = LevelData.getNpcEquipment2(current_level_data, i);
            int npc_image = LevelData.getNpcAnimatorIdx(current_level_data, i);
            //Off Load NPC equipmentData
            if (!NpcModelBase.Contains(i))
            {
                // Only types missing from NpcModelBase are loaded, so a type that already has
                // templates keeps them and gets no new model.
                npcProfile = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, i));
                int specialNpcAIType = npcProfile[(int)NPC_PROFILE_POS.AI_TYPE];
                if (checkSpecialNpc(specialNpcAIType))
                {
                    if (Debug.isDebugBuild) Debug.LogWarning("InitWave LoadModelPrefab specialNpcAIType = " + specialNpcAIType);
                    // Special AI types load fewer equipment slots: the motorcycle type uses none
                    // (-1, -1), the shield type only the first, and the other special types use
                    // both.
                    switch (specialNpcAIType)
                    {
                        case (int)NPC_AI_TYPE.MOTORCYCLE:
                            gObj = LevelData.LoadModelPrefab(npcModel, -1, -1, npc_image);
                            break;
                        case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_SHIELD:
                            gObj = LevelData.LoadModelPrefab(npcModel, npc_equipment_1, -1, npc_image);
                            break;
                        case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_BAT:
                        case (int)NPC_AI_TYPE.BOSS_RUSH:
                        case (int)NPC_AI_TYPE.BOSS_RUSH_SHIELD:
                        case (int)NPC_AI_TYPE.BOSS_RUSH_BAT:
                        case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_UPDOWN:
                            gObj = LevelData.LoadModelPrefab(npcModel, npc_equipment_1, npc_equipment_2, npc_image);
                            break;
                    }
                }
                else
                {
                    gObj = LevelData.LoadModelPrefab(npcModel, npc_equipment_1, npc_equipment_2, npc_image);
                }
                // In hunting mode the looping flag on the model's audio component is turned off.
                if (isHuntingMode)
                {
                    AudioDynamicObjectOnLoop gObjcloop = gObj.GetComponent<AudioDynamicObjectOnLoop>();
                    if (gObjcloop)
                        gObjcloop.UseLoop = false;
                }
                gObj.name = npc_model;
                gObj.transform.parent = root.transform;
                gObj.transform.localPosition = new Vector3(0f, 0f, -i * 5);
                // The animator is disabled so the template stays idle while it sits under the
                // root.
                Animator anim = gObj.GetComponent<Animator>();
                if (anim) anim.enabled = false;
                // NpcModel gets an empty list for this type, while NpcModelBase holds the template
                // object or objects for the type.
                NpcModel.Add(i, new Array());
                NpcModelBase.Add(i, new Array());
                (NpcModelBase[i] as Array).Add(gObj);

                //Generate NPC ClothModel Body
                ModelBodyAnimator mba = gObj.GetComponent<ModelBodyAnimator>();
                // For a random-skin model, one clone is made for each extra entry in modelObj and
                // given that entry's index. For example, a modelObj length of 3 gives clones "_1"
                // and "_2", and the original is renamed "_0", so the type ends up with three
                // templates.
                if (mba && mba.isRandomSkin)
                {
                    for(int j = 1; j < mba.modelObj.Length; j++)
                    {
                        GameObject cloneGameobj = (GameObject)GameObject.Instantiate(gObj);
                        cloneGameobj.name = gObj.name + "_" + j;
                        cloneGameobj.transform.parent = root.transform;
                        cloneGameobj.transform.localPosition = new Vector3(0f, 0f, -i * 5);

                        ModelBodyAnimator cloneMBa = cloneGameobj.GetComponent<ModelBodyAnimator>();
                        if (cloneMBa) cloneMBa.index = j; //#Avoid Static Function, script can't not Find others instance, only Find Prefab

                        (NpcModelBase[i] as Array).Add(cloneGameobj);
                    }
                    mba.index = 0; //#Avoid Static Function, script can't not Find others instance, only Find Prefab
                    gObj.name = gObj.name + "_0";					
                }
            }
        }

        for (i = 0; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
        {
            // usedModel holds one flag array per wave with one slot per NPC type; a value of 1
            // means that type already appears in that wave.
            usedModel.Add(i, new int[current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]]);
        }
        if (Debug.isDebugBuild) Debug.Log(">>Wave Total NpcCount = " + npcTotal);

        // These checks only log in debug builds and never stop setup.
        if (Debug.isDebugBuild)
            if (npcTotal < current_level_data[LEVEL_DATA_COL.WAVE_COUNT])
                Debug.LogError("NpcCount must large than WaveCount");
        if (Debug.isDebugBuild)
            if (current_level_data[LEVEL_DATA_COL.WAVE_MODLE_LIMIT] < 1)
                Debug.LogError("LEVEL_DATA_COL.WAVE_MODLE_LIMIT must large than 1");

        if (Debug.isDebugBuild) checkSpecialModelLimit();
        if (Debug.isDebugBuild) checkNpcWeight();

        // Counts the extra type entries used by group members: two for each motorcycle type and
        // one for each shield type. The index skips past these entries before the normal types are
        // collected.
        int specialNpcSetNum = 0;
        // Walks the types from index 0 and stops at the first type whose AI is not special.
        // Because of this, special types must come at the start of the type list, or they are
        // treated as normal ones.
        for (i = 0; i < current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]; i++)
        { 
            npcProfile = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, i));
            int specialNpcAIType = npcProfile[(int)NPC_PROFILE_POS.AI_TYPE];
            if (checkSpecialNpc(specialNpcAIType))
            {
                if (Debug.isDebugBuild) Debug.LogWarning("InitWave setNpctoWave specialNpcAIType = " + specialNpcAIType);
                NpcCount = LevelData.getNpcCount(current_level_data, i);
                switch (specialNpcAIType)
                {
                    case (int)NPC_AI_TYPE.MOTORCYCLE:
                        // Each motorcycle unit counts as three NPCs and each shield unit as two,
                        // so their whole groups are removed from the normal total.
                        npcTotal -= NpcCount * 3;
                        setMotorcycletoWave(i, NpcCount);
                        specialNpcSetNum += 2;
                        break;
                    case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_SHIELD:
                        npcTotal -= NpcCount * 2;
                        setKidnappertoWave(i, NpcCount);
                        specialNpcSetNum++;
                        break;
                    case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_BAT:
                        npcTotal -= NpcCount;
                        setHostagetoWave(i, NpcCount);
                        break;
                    case (int)NPC_AI_TYPE.BOSS_RUSH:
                    case (int)NPC_AI_TYPE.BOSS_RUSH_SHIELD:
                    case (int)NPC_AI_TYPE.BOSS_RUSH_BAT:
                    case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_UPDOWN:
                        npcTotal -= NpcCount;
                        setBosstoWave(i);
                        break;
                }
            }
            else
            {
                break;
            }
        }
        if (Debug.isDebugBuild) Debug.Log(">>Wave Normal NpcCount = " + npcTotal);
        // Holds one slot per remaining normal NPC; each slot stores that NPC's type index.
        int[] normalNpcTypes = new int[npcTotal];
        // Moves i past the member type entries of the special groups, so the normal types start
        // after them.
        i += specialNpcSetNum;
        int slot = 0;
        int j2 = 0;
        // Repeats each type index as many times as its count. For example, type 3 with count 2 and
        // type 4 with count 1 give [3,3,4].
        for (; i < current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]; i++)
        {
            int typeCount = LevelData.getNpcCount(current_level_data, i);
            if (Debug.isDebugBuild) Debug.Log(">> i=" + i + ", leftNpcCount=" + typeCount);
            for (j2 = 0; j2 < typeCount; j2++)
            {
                normalNpcTypes[slot] = i;
                slot++;
            }
         }
        // Hunting mode builds each wave from its own format row instead of from normalNpcTypes.
        if (isHuntingMode)
        {
            bool[] useIDs = new bool[current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT]];
            Array npcModelIDs = new Array();

            // The wave format rows begin right after the NPC data block, which is NPC_TYPE_COUNT
            // rows of NPC_DATA_COL_COUNT cells each.
            int setRawStartIdx = current_level_data[LEVEL_DATA_COL.NPC_TYPE_COUNT] * LevelData.NPC_DATA_COL_COUNT + LevelData.NPC_DATA_START;
            int curRawIdx = 0;
            huntingGenerateTime = new int[current_level_data[LEVEL_DATA_COL.WAVE_COUNT]];
            huntingGenerateOverlapCnt = new int[current_level_data[LEVEL_DATA_COL.WAVE_COUNT]];
            huntingWaveIntervalTime = new float[current_level_data[LEVEL_DATA_COL.WAVE_COUNT]];
            for (i = 0; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
            {
                // Each paired offset here cancels to 0 through 5: pressure type, generate time,
                // overlap count, interval time, summon times and the count of type IDs, with the
                // type IDs themselves from offset 6 on.
                int wavePressureType = current_level_data[setRawStartIdx + curRawIdx + 28 - 28];
                huntingGenerateTime[i] = current_level_data[setRawStartIdx + curRawIdx + 29 - 28];
                huntingGenerateOverlapCnt[i] = current_level_data[setRawStartIdx + curRawIdx + 30 - 28];
                huntingWaveIntervalTime[i] = current_level_data[setRawStartIdx + curRawIdx + 31 - 28];
                int format_SummonTimes = current_level_data[setRawStartIdx + curRawIdx + 32 - 28];
                int format_NpcType_count = current_level_data[setRawStartIdx + curRawIdx + 33 - 28];
                int[] format_NpcType = new int[format_NpcType_count];
                int[] format_NpcType_limit = new int[format_NpcType_count];
                int[] format_NpcType_limit_count = new int[format_NpcType_count];
                string formatID = null;
                for (int j = 0; j < format_NpcType_count; j++)
                {
                    format_NpcType[j] = current_level_data[setRawStartIdx + curRawIdx + 34 - 28 + j];
                    formatID = formatID + "," + format_NpcType[j];
                    format_NpcType_limit[j] = LevelData.getNpcCountLimit(current_level_data,format_NpcType[j]);
                    format_NpcType_limit_count[j] = 0;
                }
                // A row is six fixed cells plus one cell per type ID; for example, 2 type IDs make
                // an 8-cell row, so curRawIdx moves by 8.
                int nextWave = 5 + format_NpcType_count + 1;
                curRawIdx += nextWave;

                // Records only the first wave whose pressure type is INFINITY.
                if(unlimitedWaveIdx == -1 && wavePressureType == (int)WAVE_PRESSURE_TYPE.INFINITY)
                    unlimitedWaveIdx = i;

                // A type's copies enter the pool only the first time any wave lists it, because
                // useIDs is shared across waves. The pool itself also carries over, so leftover
                // entries can be drawn in later waves.
                for (j2 = 0; j2 < format_NpcType_count; j2++)
                {
                    if (!useIDs[format_NpcType[j2]])
                    {
                        useIDs[format_NpcType[j2]] = true;
                        NpcCount = LevelData.getNpcCount(current_level_data, format_NpcType[j2]); //check data NpcCount as pool for random
                        for (int n = 0; n < NpcCount; n++)
                            npcModelIDs.Add(format_NpcType[j2]);
                    }
                }
                waveNpcIDs = (Array)current_level_waves_id[i];

                formatID = string.Empty; 
                // Each summon takes one entry out of the pool; once the pool is empty, the
                // remaining summons of this wave add nothing.
                for (j2 = 0; j2 < format_SummonTimes; j2++)
                {
                    if (npcModelIDs.length > 0) //if pool not empty
                    {
                        int pick = UnityEngine.Random.Range(0, npcModelIDs.length); //Randomly pick one
                        // Finds the picked entry's type in this wave's format. An entry whose type
                        // is not in the format matches nothing here and is taken without any limit
                        // check.
                        for (int k2 = 0; k2 < format_NpcType_count;k2++){
                            if(RuntimeServices.EqualityOperator(npcModelIDs[pick],format_NpcType[k2])){
                               // Takes the picked type only while it is under its per-wave count
                               // limit (0 is none); otherwise scans the pool from the start for a
                               // type still under its limit.
                               if(format_NpcType_limit[k2] == 0 || format_NpcType_limit_count[k2] < format_NpcType_limit[k2]){ //check limit and then pick this one
                                   format_NpcType_limit_count[k2]++;
                                   break;
                               } else
                            {
                                    // Example: with pool [5,5,7] and type 5 already at its limit
                                    // of 1, the scan skips both 5s and stops with pick at 2, the
                                    // 7.
                                    for (int w = 0; w < npcModelIDs.length; w++) //or else find other one not exceeding a limit
                                    {
                                        pick = w;
                                        int j;
                                        for (j = 0; j < format_NpcType_count; j++)
                                        {
                                            if (RuntimeServices.EqualityOperator(npcModelIDs[pick], format_NpcType[j])
                                                && (format_NpcType_limit[j] == 0 || format_NpcType_limit_count[j] < format_NpcType_limit[j]))
                                            {
                                            format_NpcType_limit_count[j]++;
                                            break;
                                            }
                                        }
                                        // j below the type count means the inner loop broke on a
                                        // match; if none matches, pick stays on the last pool
                                        // entry and that one is used anyway.
                                        if (j != format_NpcType_count) //find it
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // The chosen entry is removed from the pool, so each pooled copy is used
                        // at most once across all waves.
                        waveNpcIDs.Add(npcModelIDs[pick]);
                        formatID = formatID + "," + npcModelIDs[pick];
                        npcModelIDs.RemoveAt(pick); //Reduce 1, Until Npc count become 0 in pool
                    }
                }
            }
        }
        else
        {
            // Normal mode shuffles the flat list first, so the entry handed to each wave below is
            // random.
            normalNpcTypes = Utility.Shuffle(normalNpcTypes);
            int usedNpc = 0;

            for (i = 0; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
            {
                // Only as many waves as there are normal NPCs get one in this pass.
                if (i < normalNpcTypes.Length)
                {
                    //每個角色至少配置一個給波一, 需check 這波可否擁有此角色
                    waveNpcIDs = (Array)current_level_waves_id[i];
                    // A wave that already holds special group entries is skipped in this pass.
                    if (waveNpcIDs.length > 0)
                        continue;
                    // If the next NPC cannot start in this wave, the array returned by
                    // resetNpctoWave replaces the list before the entry at usedNpc is taken.
                    if (!checkStartWave(i, normalNpcTypes[usedNpc]))
                        normalNpcTypes = resetNpctoWave(normalNpcTypes, usedNpc, current_level_data[LEVEL_DATA_COL.WAVE_COUNT]);
                    waveNpcIDs.Add(normalNpcTypes[usedNpc]);
                    (usedModel[i] as int[])[normalNpcTypes[usedNpc]] = 1;
                    usedNpc++;
                }
            }
            //每個角色至少配置一個給波一end

            for (i = usedNpc; i < npcTotal; i++)
            {
                //剩下的角色, 檢查該波可否擁有此角色
                setNpctoWave(normalNpcTypes[i]);
            }
            // Recomputed below as the total number of entries in all waves.
            generateTotalNpcCount = 0;

            //check NPC amount
            foreach (object waveKey in current_level_waves_id.Keys)
            {
                i = RuntimeServices.UnboxInt32(waveKey);
                waveNpcIDs = (Array)current_level_waves_id[i];
                generateTotalNpcCount += waveNpcIDs.length;

                //Shuffle the wave order, special NPC groups stay together
                Array leaderIDs = new Array();
                // Collects one ID per spawn unit: a motorcycle leader skips its two members, a
                // shield leader skips its one member, and other IDs are added as they stand.
                for (j2 = 0; j2 < waveNpcIDs.length; j2++)
                {
                    npcProfile = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, RuntimeServices.UnboxInt32(waveNpcIDs[j2])));
                    int specialNpcAIType = npcProfile[(int)NPC_PROFILE_POS.AI_TYPE];
                    if (checkSpecialNpc(specialNpcAIType))
                    {
                        switch (specialNpcAIType)
                        {
                            case (int)NPC_AI_TYPE.MOTORCYCLE:
                                leaderIDs.Add(waveNpcIDs[j2]);
                                j2 = j2 + 2;
                                break;
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_SHIELD:
                                leaderIDs.Add(waveNpcIDs[j2]);
                                j2++;
                                break;
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_BAT:
                            case (int)NPC_AI_TYPE.BOSS_RUSH:
                            case (int)NPC_AI_TYPE.BOSS_RUSH_SHIELD:
                            case (int)NPC_AI_TYPE.BOSS_RUSH_BAT:
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_UPDOWN:
                                leaderIDs.Add(waveNpcIDs[j2]);
                                break;
                        }
                    }
                    else
                    {
                        leaderIDs.Add(waveNpcIDs[j2]);
                    }
                }
                int[] shuffledIDs = new int[leaderIDs.length];
                for (j2 = 0; j2 < leaderIDs.length; j2++)
                    shuffledIDs[j2] = RuntimeServices.UnboxInt32(leaderIDs[j2]);
                // Only the unit leaders are shuffled, so a group keeps its members next to its
                // leader when the list is rebuilt below.
                shuffledIDs = Utility.Shuffle(shuffledIDs);

                Array orderedIDs = new Array();
                int leaderIdx = 0;
                for (j2 = 0; j2 < shuffledIDs.Length; j2++)
                {
                    npcProfile = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, shuffledIDs[j2]));
                    int specialNpcAIType = npcProfile[(int)NPC_PROFILE_POS.AI_TYPE];
                    if (checkSpecialNpc(specialNpcAIType))
                    {
                        switch (specialNpcAIType)
                        {
                            case (int)NPC_AI_TYPE.MOTORCYCLE:
                                orderedIDs.Add(shuffledIDs[j2]);
                                // The members are the entries right after the first place this
                                // leader ID appears in the unshuffled list.
                                leaderIdx = findIDIndex(waveNpcIDs, shuffledIDs[j2]);
                                orderedIDs.Add(waveNpcIDs[leaderIdx + 1]);
                                orderedIDs.Add(waveNpcIDs[leaderIdx + 2]);
                                break;
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_SHIELD:
                                orderedIDs.Add(shuffledIDs[j2]);
                                leaderIdx = findIDIndex(waveNpcIDs, shuffledIDs[j2]);
                                orderedIDs.Add(waveNpcIDs[leaderIdx + 1]);
                                break;
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_BAT:
                            case (int)NPC_AI_TYPE.BOSS_RUSH:
                            case (int)NPC_AI_TYPE.BOSS_RUSH_SHIELD:
                            case (int)NPC_AI_TYPE.BOSS_RUSH_BAT:
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_UPDOWN:
                                orderedIDs.Add(shuffledIDs[j2]);
                                break;
                        }
                    }
                    else
                    {
                        orderedIDs.Add(shuffledIDs[j2]);
                    }
                }
                // orderedIDs replaces the wave list in place, one entry for each position.
                for (j2 = 0; j2 < waveNpcIDs.length; j2++)
                    waveNpcIDs[j2] = orderedIDs[j2];

                if (Debug.isDebugBuild)
                {
                    Debug.Log("NEW> [ Wave ID " + i + " ] = " + current_level_waves_id[i] + ", used models = " + getModelCount(i));
                }
            }

            if (Debug.isDebugBuild)
                if (generateTotalNpcCount < normalNpcTypes.Length)
                    Debug.LogWarning("LeveData set (" + normalNpcTypes.Length + ")Npcs, but current assign only (" + generateTotalNpcCount + ")");
        }

        updateGUI();
        // Outside dynamic mode, the waypoint list is rebuilt once here, before setNpcPoint reads
        // it for every wave.
        if (!ConstInstance.dynamicMode)
            EnemyWayPoint.RebuildWaypointList();

        System.Collections.Hashtable WaveIdData = null;
        //////Add wait_time & NpcID
        for (i = 0; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
        {
            // Spawn times are in seconds because the stored generate time is divided by 10.
            Array npcTimes = new Array();
            waveNpcIDs = (Array)current_level_waves_id[i];
            int spawnOrder = 0;
            for (j2 = 0; j2 < waveNpcIDs.length; j2++)
            {
                // Example: a generate time of 15 gives 1.5, 3.0, 4.5 and so on for the first,
                // second and third spawn unit.
                if (isHuntingMode)
                    npcTimes.Add((spawnOrder + 1) * huntingGenerateTime[i] / 10.0f);
                else
                    npcTimes.Add((spawnOrder + 1) * current_level_data[LEVEL_DATA_COL.NPC_GENERATE_TIME] / 10.0f);
                
                npcProfile = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, RuntimeServices.UnboxInt32(waveNpcIDs[j2])));
                int specialNpcAIType = npcProfile[(int)NPC_PROFILE_POS.AI_TYPE];
                if (checkSpecialNpc(specialNpcAIType))
                {
                    if (Debug.isDebugBuild) Debug.LogWarning("InitWave setNpcPoint specialNpcAIType = " + specialNpcAIType);
                    switch (specialNpcAIType)
                    {
                        case (int)NPC_AI_TYPE.MOTORCYCLE:
                            // Motorcycle members get the leader's time and are skipped, so the
                            // whole group spawns together.
                            npcTimes.Add(npcTimes[j2]);
                            npcTimes.Add(npcTimes[j2]);
                            j2 = j2 + 2;
                            break;
                        case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_SHIELD:
                            npcTimes.Add(npcTimes[j2]);
                            j2++;
                            break;
                        case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_BAT:
                        case (int)NPC_AI_TYPE.BOSS_RUSH:
                        case (int)NPC_AI_TYPE.BOSS_RUSH_SHIELD:
                        case (int)NPC_AI_TYPE.BOSS_RUSH_BAT:
                        case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_UPDOWN:
                            break;
                    }
                }
                // Increases once per spawn unit, not once per entry, so group members do not push
                // back later spawns.
                spawnOrder++;
            }
            if (Debug.isDebugBuild) Debug.Log(i + "->Npc_time = " + npcTimes);
            
            if (!ConstInstance.dynamicMode)
            {
                //Add Npc_point
                npcPoints = new Array();
                // With overlapping waves, the waypoint records of the two previous waves are kept,
                // so checkPoint can avoid points those waves still use.
                if (isWaveOverlap)
                {
                    this.preSecondWaveWayPointCheck = this.preFirstWaveWayPointCheck;
                    this.preFirstWaveWayPointCheck = this.WayPointCheck;
                }
                // Starts a fresh record of the waypoints used by this wave.
                this.WayPointCheck = new System.Collections.Hashtable();
                for (j2 = 0; j2 < waveNpcIDs.length; j2++)
                {
                    // Called once per spawn unit. A result of -1 means the type has no waypoints
                    // set up, and -2 means none of its waypoints was free.
                    int pointIdx = setNpcPoint(RuntimeServices.UnboxInt32(waveNpcIDs[j2]), i);
                    if (Debug.isDebugBuild)
                        if (pointIdx == -2)
                            if (Debug.isDebugBuild) Debug.LogError(i + "-" + j2 + "-> Error!!! Can not find any waypoint");

                    npcProfile = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, RuntimeServices.UnboxInt32(waveNpcIDs[j2])));
                    int specialNpcAIType = npcProfile[(int)NPC_PROFILE_POS.AI_TYPE];
                    if (checkSpecialNpc(specialNpcAIType))
                    {
                        if (Debug.isDebugBuild) Debug.LogWarning("InitWave setNpcPoint specialNpcAIType = " + specialNpcAIType);
                        switch (specialNpcAIType)
                        {
                            case (int)NPC_AI_TYPE.MOTORCYCLE:
                                // Every group member gets the leader's spawn point, keeping
                                // npcPoints index-aligned with waveNpcIDs for the hash built
                                // below.
                                npcPoints.Add(pointIdx);
                                npcPoints.Add(pointIdx);
                                npcPoints.Add(pointIdx);
                                j2 = j2 + 2;
                                break;
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_SHIELD:
                                // The shield leader and its member share one point, which keeps
                                // npcPoints in step with the entry indexes.
                                npcPoints.Add(pointIdx);
                                npcPoints.Add(pointIdx);
                                j2++;
                                break;
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_BAT:
                            case (int)NPC_AI_TYPE.BOSS_RUSH:
                            case (int)NPC_AI_TYPE.BOSS_RUSH_SHIELD:
                            case (int)NPC_AI_TYPE.BOSS_RUSH_BAT:
                            case (int)NPC_AI_TYPE.ONLY_RUN_ATTACK_UPDOWN:
                                npcPoints.Add(pointIdx);
                                break;
                        }
                    }
                    else
                    {
                        npcPoints.Add(pointIdx);
                    }
                }
                if (Debug.isDebugBuild) Debug.Log(i + "->Npc_point = " + npcPoints);
            }
            //Add Npc_point end

            //Create Wave Data Hash
            WaveIdData = new System.Collections.Hashtable();
            // Each entry index maps to a list of [spawn time, NPC type index], plus the waypoint
            // ID when not in dynamic mode.
            for (j2 = 0; j2 < waveNpcIDs.length; j2++)
            {
                Array a = new Array();
                a.Add(npcTimes[j2]);
                a.Add(waveNpcIDs[j2]);
                if (!ConstInstance.dynamicMode)
                    a.Add(npcPoints[j2]);
                WaveIdData.Add(j2, a);
            }
            // Adding a wave index that is already present throws, so this expects
            // current_level_waves_data to have no entries for these waves yet.
            current_level_waves_data.Add(i, WaveIdData);
        }
    }

    /// <summary>
    /// Linear search that uses boxed equality. It returns the first matching index; if there is no
    /// match, it logs in debug builds and returns 0.
    /// </summary>
    public override int findIDIndex(Array IDArray, int newID)
    {
        int i = 0;
        for (; i < IDArray.length; i++)
        {
            if (RuntimeServices.EqualityOperator(IDArray[i], newID))
            {
                return i;
            }
        }
        if (Debug.isDebugBuild) Debug.LogError("findIDIndex 找不到ID原位置!!");
        return 0;
    }

    /// <summary>
    /// Returns a waypoint ID for this NPC type in the given wave: -1 when the type has no waypoints
    /// listed, and -2 when none of its points passes checkPoint.
    /// </summary>
    public override int setNpcPoint(int npcIdx, int waveIndex)
    {
        // In dynamic mode, the waypoint list is rebuilt for this one type on every call.
        if(ConstInstance.dynamicMode) EnemyWayPoint.RebuildWaypointList(npcIdx);
        Array wayPointIDs = (Array)RuntimeServices.Coerce(EnemyWayPoint.NpcIDHashtable[npcIdx], typeof(Array));
        if (wayPointIDs == null || wayPointIDs.length == 0)
        {
            if (Debug.isDebugBuild) Debug.LogWarning(npcIdx + "-> Warning!!! 此兵種沒有出兵點或不需要配置");
            return -1;
        }

        int[] points = null;
        int i = 0;
        // While generateFixPoint_count is above zero, points not marked Follow_Camera are tried
        // first. Each success uses up one of that count.
        if (ConstInstance.dynamicMode && generateFixPoint_count > 0)
        {
            Array fixedPoints = new Array();
            for (i = 0; i < wayPointIDs.length; i++)
            {
                EnemyWayPoint point = EnemyWayPoint.Find(RuntimeServices.UnboxInt32(wayPointIDs[i])) as EnemyWayPoint;
                if (point && !point.Follow_Camera)
                    fixedPoints.Add(wayPointIDs[i]);
            }
            if (fixedPoints.length > 0)
            {
                if (Debug.isDebugBuild) Debug.Log("固定出兵點陣列=" + fixedPoints);
                points = new int[fixedPoints.length];
                for (i = 0; i < fixedPoints.length; i++)
                    points[i] = RuntimeServices.UnboxInt32(fixedPoints[i]);
                int pointIdxFixed = checkPoint(points, npcIdx, waveIndex);
                if (pointIdxFixed != -1)
                {
                    generateFixPoint_count--;
                    return pointIdxFixed;
                }
                else
                    if (Debug.isDebugBuild) Debug.LogWarning("找不到可用的固定出兵點!!! npcIdx= " + npcIdx);
            }
            else
                if (Debug.isDebugBuild) Debug.LogWarning("無任何固定出兵點!!!");
        }

        // Falls back to all of the type's points, including those already tried above.
        points = new int[wayPointIDs.length];
        for (i = 0; i < points.Length; i++)
            points[i] = RuntimeServices.UnboxInt32(wayPointIDs[i]);
        int pointIdxRandom = checkPoint(points, npcIdx, waveIndex);
        if (pointIdxRandom != -1)
            return pointIdxRandom;
        else
            if (Debug.isDebugBuild) Debug.LogWarning("找不到可用的跟隨式出兵點!!!");
        // The loop above always leaves i equal to points.Length, so this path returns -2.
        return i != points.Length ? -1 : -2;
    }

    /// <summary>
    /// Shuffles the candidate points and returns the first one that is free and already enabled for
    /// this wave, marking it as used. It returns -1 if no point qualifies.
    /// </summary>
    public override int checkPoint(int[] points, int npcIdx, int waveIndex)
    {
        // add to handle runAndAttack AI
        int[] npcProfile = LevelData.getNpcProfileData(LevelData.getNpcProfile(current_level_data, npcIdx));
        int specialNpcAIType = npcProfile[(int)NPC_PROFILE_POS.AI_TYPE];
        int runAttackProbability = (specialNpcAIType != (int)NPC_AI_TYPE.ONLY_RUN_ATTACK)
                                 ? 0 : getRunAttackNumber(npcProfile, specialNpcAIType);
        // Only for the ONLY_RUN_ATTACK type: when getRunAttackNumber gives 0, points that
        // onlyRunAttackAI reports are skipped.
        bool skipRunAndAttack = specialNpcAIType == (int)NPC_AI_TYPE.ONLY_RUN_ATTACK? runAttackProbability == 0:false;
        if (Debug.isDebugBuild && specialNpcAIType == (int)NPC_AI_TYPE.ONLY_RUN_ATTACK)
        {
            if(skipRunAndAttack) Debug.LogWarning("checkPoint 跑攻啟用機率:" + runAttackProbability + ",執行出兵點篩選!");
            else Debug.Log("checkPoint 跑攻啟用機率:" + runAttackProbability);
        }

        points = Utility.Shuffle(points);
        // && binds tighter than ||. With overlap, a point must be missing from the current set and
        // both previous wave sets; without overlap, only from the current set.
        for (int i = 0; i < points.Length; i++)
            if ((isWaveOverlap)
                && (!WayPointCheck.Contains(points[i]))
                && (!preFirstWaveWayPointCheck.Contains(points[i]))
                && (!preSecondWaveWayPointCheck.Contains(points[i]))
                || (!isWaveOverlap)
                && (!WayPointCheck.Contains(points[i])))
            {
                if (skipRunAndAttack && onlyRunAttackAI(points[i])) { continue; } //if runAndAttack disable then skip ONLY_RUN_ATTACK

                EnemyWayPoint epoint = EnemyWayPoint.Find(points[i]) as EnemyWayPoint;
                // A point whose enableWave is later than this wave is skipped for now.
                if (epoint && waveIndex < epoint.enableWave)
                {
                    if (Debug.isDebugBuild) Debug.LogWarning("checkPoint " + points[i] + " 啟用波次=" + epoint.enableWave + ",目前波次=" + waveIndex);
                }
                else
                {
                    WayPointCheck.Add(points[i], 1);
                    // A two-way point also reserves its matched point, so no other NPC in this
                    // wave spawns there.
                    if (epoint && epoint.TwoWay_Support && !WayPointCheck.Contains(epoint.TwoWay_Support_matchPoint))
                        WayPointCheck.Add(epoint.TwoWay_Support_matchPoint, 1);

                    return points[i];
                }
            }
        return -1;
    }

    /// <summary>
    /// Places NpcCount copies of one type, each going through the single placement below on its
    /// own.
    /// </summary>
    public override void setNpctoWave(int NpcIdx, int NpcCount)
    {
        for (int i = 0; i < NpcCount; i++)
            setNpctoWave(NpcIdx);
    }

    /// <summary>
    /// Tries the waves in a random order and adds the NPC to the first wave that passes both the
    /// wave check and the model check.
    /// </summary>
    public override void setNpctoWave(int NpcIdx)
    {
        int[] waveIdArray = new int[current_level_data[LEVEL_DATA_COL.WAVE_COUNT]];
        int i = 0;
        for (; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
            waveIdArray[i] = i;

        waveIdArray = Utility.Shuffle(waveIdArray);
        for (i = 0; i < current_level_data[LEVEL_DATA_COL.WAVE_COUNT]; i++)
        {
            if (chectWaveLimit(waveIdArray[i], NpcIdx) && checkModelLimit(waveIdArray[i], NpcIdx))
            {
                (usedModel[waveIdArray[i]] as int[])[NpcIdx] = 1;
                Array NpcIDArray = (Array)RuntimeServices.Coerce(current_level_waves_id[waveIdArray[i]], typeof(Array));
                NpcIDArray.Add(NpcIdx);
                break;
            }
        }
        // When i reaches the wave count, no wave accepted the NPC, so it is left out of the level
        // and only a debug error is logged.
        if (Debug.isDebugBuild)
            if (i == current_level_data[LEVEL_DATA_COL.WAVE_COUNT])
                if (Debug.isDebugBuild) Debug.LogError("NpcIdx " + NpcIdx + " can not set to any Wave");
    }

    /// <summary>
    /// Accepts an NPC only if it may start in this wave, the wave's total weight stays within
    /// WAVE_LIMIT, and the type stays under its count limit.
    /// </summary>
    public override bool chectWaveLimit(int waveID, int newNpcIdx)
    {
        if (!checkStartWave(waveID, newNpcIdx)) return false;

        int weight = 0;
        int checkNewNpcTotalCount = 0;
        int[] newNpc = (int[])RuntimeServices.Coerce(current_level_npcs[newNpcIdx], typeof(int[]));

        Array waveNpcIDs = (Array)RuntimeServices.Coerce(current_level_waves_id[waveID], typeof(Array));
        foreach (object npcID in waveNpcIDs)
        {
            int i = RuntimeServices.UnboxInt32(npcID);
            weight += LevelData.getNpcWeight(current_level_data, i);
            if (i == newNpcIdx)
                checkNewNpcTotalCount++;
        }
        // Example: with WAVE_LIMIT 10 and existing weights 3 and 4, a new weight of 3 gives 10,
        // which passes, while a new weight of 4 gives 11, which is rejected.
        if (weight + LevelData.getNpcWeight(current_level_data, newNpcIdx) > current_level_data[LEVEL_DATA_COL.WAVE_LIMIT])
            return false;
        // A count limit of 0 means the type has no cap on how many copies a wave may hold.
        if (LevelData.getNpcCountLimit(current_level_data, newNpcIdx) == 0)
            return true;
        if (checkNewNpcTotalCount >= LevelData.getNpcCountLimit(current_level_data, newNpcIdx))
            return false;

        return true;
    }
}
