/*
 * Runs the level as a per-frame state machine keyed on gameStatus. It moves from loading, through
 * building dead-model copies, mission tips and help, to the start wait, the running game, game
 * over and the result screen. Loading is spread over several frames, and the loaddead flag splits
 * the dead-model pass from the remaining setup. While running, the timed power-up modes count real
 * time, and each game mode checks its own end condition before calling doGameOver. Waves advance
 * once the current wave is cleared. After game over, results are adjusted per mode and passed to
 * the result handler, or the GunShop scene is loaded when revive was skipped.
 */
using System;
using System.Collections;
using UnityEngine;
using Paladin.Util;
using Array = UnityScript.Lang.Array;

public partial class GameControl : GameControlBase{

    public override void Update(){
		

		// This check only runs while unpaused, so the argument passed to showPauseMenu is always
		// true here.
		if(!isPause && Utility.onExit_check())
			showPauseMenu(!isPause);
		
		// Unpauses one frame late. The frame that consumes the flag only unpauses and then
		// returns, so the state logic resumes on the next frame.
		if(isDelayPause)
		{
			isDelayPause = false;
			setPause(false);
			return;
		}
		
		// Runs for one frame only. It pauses input, hides the game panel, shows the mission tips,
		// sets up the waves and moves on to LOAD_DEAD.
		if(gameStatus == GAME_STATUS_LOAD)
		{
	        inputControl.Pause();
	
	        NGUITools.SetActive(gamePanel.gameObject, false);
			
			missionTipsHandler.showMissionTips(true);
			
            InitWaves();

            gameStatus = GAME_STATUS_LOAD_DEAD;
		}
        else if(gameStatus == GAME_STATUS_LOAD_DEAD)
		{
            // The first LOAD_DEAD frame builds the dead models and sets loaddead. The next frame
            // takes the else branch for the rest of the setup.
            if (!loaddead)
            {
                GameObject NpcModelDead = new GameObject();
                NpcModelDead.name = "NpcModel_D";
                NpcModelDead.transform.position = new Vector3(55, 1, 0);

                Hashtable DeadTable = new Hashtable();

                // Each model group ID gets a dead group keyed ID + 100, so group 3 gives 103. A
                // group is skipped if NpcModelBase already holds that key.
                foreach (int ID in NpcModelBase.Keys)
                {
                    int DeadID = ID + 100;
                    if (!NpcModelBase.Contains(DeadID))
                    {
                        DeadTable.Add(DeadID, new Array());
                        Array tempWaveNpc = NpcModelBase[ID] as Array;
                        for (int j = 0; j < tempWaveNpc.length; j++)
                        {
                            GameObject item = tempWaveNpc[j] as GameObject;

                            ModelHP ModelHPScrip = item.GetComponent<ModelHP>();
                            // Items without a ModelHP component get no dead copy, so a dead group
                            // can be shorter than its live group.
                            if (ModelHPScrip)
                            {
                                GameObject Ragdoll = null;

                                // Builds a ragdoll from the live model when no deadObject prefab
                                // is set; otherwise it instantiates that prefab.
                                if (ModelHPScrip.deadObject == null) Ragdoll = ModelRagdoll.createDeadBody(item, item.name);
                                else Ragdoll = (GameObject)Instantiate(ModelHPScrip.deadObject);

                                Ragdoll.name = item.name + "_D";
                                Ragdoll.transform.parent = NpcModelDead.transform;
                                // Only the z of the live item's local position is kept, so every
                                // dead copy sits at the parent's x and y.
                                Ragdoll.transform.localPosition = new Vector3(0, 0, item.transform.localPosition.z);

                                (DeadTable[DeadID] as Array).Add(Ragdoll);
                            }
                        }
                    }
                }

                // The dead groups were collected in DeadTable first because adding keys to
                // NpcModelBase while enumerating its Keys would throw. They are merged here, after
                // that loop has ended.
                foreach (int DeadID in DeadTable.Keys)
                {
                    // NpcModel gets only an empty array for the dead key. The ragdolls go into
                    // NpcModelBase alone.
                    NpcModel.Add(DeadID, new Array());
                    NpcModelBase.Add(DeadID, new Array());
                    Array DeadArray = DeadTable[DeadID] as Array;
                    for (int j = 0; j < DeadArray.length; j++)
                    {
                        (NpcModelBase[DeadID] as Array).Add((DeadArray[j]as GameObject));
                    }
                }

                DeadTable.Clear();
                loaddead = true;
            }
            else
            {
                // NPC generation is prepared before the first wave is set. Hostage mode also
                // starts its separate hostage wave track.
                prepareGenerateAllNpc();
                setNextWave(false);
                if (isHostageMode)
                    setNextWave(true);

                gameStatus = GAME_STATUS_SHOW_MISSION_TIPS;

                // Equipment slot 3 selects the character row. Entries 1 and 2 are read with
                // int.Parse, which throws if they are not numeric.
                String[] playerTable = LevelData.getCharacterData(ConstInstance.getLevelDataEquipmentID(3));

                int[] ShopID = new int[3] 
                            { 
                                    ConstInstance.getLevelDataEquipmentID(0),
                                    ConstInstance.getLevelDataEquipmentID(1),
                                    ConstInstance.getLevelDataEquipmentID(2)

                            };

                int[] EquiptIndex = new int[3] 
                    { 
                            ConstInstance.getEquipmentIndex(0),
                            ConstInstance.getEquipmentIndex(1),
                            ConstInstance.getEquipmentIndex(2)

                    };

                createPlayerModel(false, playerTable[0], int.Parse(playerTable[1]), int.Parse(playerTable[2]), ShopID, EquiptIndex);

                // Preloads the drop prefabs with Resources.Load and discards the results. Index 2
                // loads the grenade chosen by equipment slot 2. Indexes 9 to 15 each load the
                // level's two safe-house drops, skipping any entry of -1. Every other index loads
                // Drop_Item_Prefab[i].
                for (int i = 0; i < 16; i++)
                {
                    if (i == 2)
                    {
                        Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Grenade_Prefab[ConstInstance.getLevelDataEquipmentID(2)]);
                    }
                    else if (i >= 9 && i <= 15)
                    {
                        if (LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][0] != -1)
                            Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_SafeHouse_Prefab[LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][0]]);
                        if (LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][1] != -1)
                            Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_SafeHouse_Prefab[LevelData.SafeHouseLevelDrop[ConstInstance.mainLevelSelectIndex][1]]);
                    }
                    else
                    {
                        Resources.Load(LevelData.Drop_Item_Path + LevelData.Drop_Item_Prefab[i]);
                    }
                }

                Resources.Load(LevelData.BigBomb_Prefab);

                // The music object is looked up once here and is used when play starts in
                // SHOW_HELP.
                musicScript = FindObjectOfType(typeof(MusicObject)) as MusicObject;
            }
		}
		else if(gameStatus == GAME_STATUS_SHOW_MISSION_TIPS)
		{
			// Called on every frame of this state until the mission tips close.
			playerScript.createPlayerDeadRagdoll();
			if(!missionTipsHandler.isShow)
			{
				NGUITools.SetActive(gamePanel.gameObject, true);
				
				gameStatus = GAME_STATUS_SHOW_HELP;
				
				// Help appears only on main level 1, sub level 0, while showHelpCnt is above zero.
				// In every other case the next frame finds help not shown and continues at once.
				if(ConstInstance.mainLevelSelectIndex == 1 && ConstInstance.subLevelSelectIndex == 0 && playerInfo.showHelpCnt > 0)
				{
					playerInfo.updateShowHelpCnt();
					
					helpHandler.showGameHelp(true);
				}
			}
		}
		else if(gameStatus == GAME_STATUS_SHOW_HELP)
		{
			if(!helpHandler.isShow)
			{
				// The help object is destroyed once help is closed, and the state moves on, so
				// this branch is not entered again.
				Destroy(helpHandler.gameObject);
				
				inputControl.Resume();
				
				gameStatus = GAME_STATUS_INIT;
				
				if(ConstInstance.gameMode == GameMode.VIP)
					ai_VIP.doStart();
				
				AddShowStageLevelObject(0);

                // Element 0 of missionEventAct is saved and restored around checkWeaponMode, so
                // any change that call makes to it is discarded.
                int b = ConstInstance.missionEventAct[0];
                inputControl.checkWeaponMode();
                ConstInstance.missionEventAct[0] = b;
				inputControl.checkBullet(true);

                // Both calls use the same position; only the first flag follows dynamicMode.
                if (ConstInstance.dynamicMode)
                    playerScript.inShow(true, new Vector3(-0.5f, -2.472527f, 010.14334f));
                else
                    playerScript.inShow(false, new Vector3(-0.5f, -2.472527f, 010.14334f));
				
			
                if(ConstInstance.gameMode == GameMode.Boss)
					musicScript.PlayBossMusic(true);
				else 
					musicScript.PlayMusic(0, true);
			}
		}
		else if(gameStatus == GAME_STATUS_INIT)
		{
			// Waits until the stage-level object added by AddShowStageLevelObject(0) is gone. A
			// destroyed Unity object compares equal to null.
			if(myShowStageLevelObject == null)
			{
				if(isShowStageWord)
				{
					inputControl.ResumeAim();
					
					isShowStageWord = false;
				}
				
				// In VIP mode, play was started by ai_VIP.doStart, so this branch returns before
				// doGameStart.
				if(ConstInstance.gameMode == GameMode.VIP)
					return;
				
				
				// Time.frameCount counts frames since the application started, so this also holds
				// the start until more than 50 frames have run.
				if(Time.frameCount > 50 ) //else wait all data is ok
					doGameStart();
			}
		}
		else if(gameStatus == GAME_STATUS_RUN)
		{

			// Returning here means the isPause test below is always true.
			if(isPause)
                return;
            if (!isPause)
			{
				if(isBigHeadMode)
				{
                    // Dividing by timeScale turns scaled time back into real seconds. At timeScale
                    // 0.5, a 0.02 s real frame gives deltaTime 0.01, and 0.01 / 0.5 adds 0.02. The
                    // counters are not reset here; on expiry only the flag and its effect are
                    // cleared.
                    bigHeadTimeCnt += Time.deltaTime / Time.timeScale;
                    if (bigHeadTimeCnt >= bigHeadTime) isBigHeadMode = false;
				}
				// The slow-motion mode timer only advances while isSlowMotion is false. When it
				// expires, the saved currentTimeScale is restored.
				if(!isSlowMotion && isSlowMotionMode)
				{
					slowMotionTimeModeCnt += Time.deltaTime / Time.timeScale;
                    if (slowMotionTimeModeCnt >= slowMotionTimeMode)
					{
						isSlowMotionMode = false;
						
						Time.timeScale = currentTimeScale;
					}
				}
				
				
				if(isGodMode)
				{
					godModeTimeCnt += Time.deltaTime / Time.timeScale;
					if(godModeTimeCnt >= godModeTime)
					{
						isGodMode = false;
						
						if(godModeScript)
						godModeScript.setOnOffEffect(false);
					}
				}
				
				if(isPowerUpMode)
				{
					powerUpModeTimeCnt += Time.deltaTime / Time.timeScale;
					if(powerUpModeTimeCnt >= powerUpModeTime)
					{
						isPowerUpMode = false;
					
						if(powerUpParticle)
							powerUpParticle.SetActive(false);
					}
				}
				
				if(isAmmoUnlimitedMode)
				{
					ammoUnlimitedModeTimeCnt += Time.deltaTime / Time.timeScale;
					if(ammoUnlimitedModeTimeCnt >= ammoUnlimitedModeTime)
					{
						isAmmoUnlimitedMode = false;
					}
				}

			}
			
			//Time out.
			switch(ConstInstance.gameMode)
			{
			case GameMode.Campaign:
				
				break;
			case GameMode.Snipe:
				
				break;
			// Unlike the power-up timers, timeLeft uses scaled deltaTime. Reaching zero counts as
			// a clear.
			case GameMode.Survival:
				//기획상, 정해진 시간이 쉬버이벌이 종료된다.
				timeLeft -= Time.deltaTime;
			
				updateGUI();
				
				if(timeLeft <= 0)
				{
					gameResult = GAME_RESULT.LEVEL_CLEAR;
					doGameOver();
					return;
				}
				break;
			case GameMode.Hostage:
				
				// Play ends when saved hostages reach level data column 2 or kills reach column 3.
				// Saves are tested first, so reaching both at once is a clear.
				if(hostageSaveCount >= current_level_data[2] 
				|| hostageKillCount >= current_level_data[3])
				{
					gameResult = (hostageSaveCount >= current_level_data[2])? GAME_RESULT.LEVEL_CLEAR : GAME_RESULT.LEVEL_FAIL;
					
					doGameOver();
					return;
				}
				//다만, 웨이브는 지나간다.
				else if(currentHostageCount <= generateOverlap_count && generateHostageCount <= 0)
				{
					// While hostage waves remain, the next one starts after the wave interval.
					// After the last wave, the level is cleared once no hostages are left.
					if(currentHostageWaveIndex < current_level_data[LEVEL_DATA_COL.WAVE_COUNT])
					{
						if(checkWaveInterval(true)) setNextWave(true);//wave 마다 표시 다음 웨이브가 나와줌.
					}
					else
					{
						if(currentHostageCount <= 0)
						{
							gameResult = GAME_RESULT.LEVEL_CLEAR;
							
							doGameOver();
						}
					}
				}
				else generateNpcCheck(true);//npc를 배치한다.
				break;
			case GameMode.VIP:
				
				updateGUI();
				// The VIP's health reaching zero fails the level.
				if(ai_VIP.getHP() <= 0)
				{
					if(Debug.isDebugBuild)
						Debug.Log("ai_VIP.getHP() <= 0 !!!");
					
					gameResult = GAME_RESULT.LEVEL_FAIL;
					doGameOver();
					return;
				}
				
				break;
			case GameMode.Boss:
				
				timeLeft -= Time.deltaTime;
				
				// BossWarringCount goes up once per frame. Count % 10 from 0 to 4 gives red and 5
				// to 9 gives white, so the warning flashes in 5-frame steps until BossWarringTime
				// seconds pass. Then slot 4 is set back to white.
				if(showBossWarring)
				{
					BossWarringPass += Time.deltaTime;
					BossWarringCount++;
					
					if(BossWarringPass > BossWarringTime)
					{
						showBossWarring = false;
						
						gui_gameModeTexture2[4].color = Color.white;
						gui_gameModeText2[4].color = Color.white;
					}
					else
					{
						gui_gameModeTexture2[4].color = ((BossWarringCount%10) >= 5)? Color.white : Color.red;
						gui_gameModeText2[4].color = ((BossWarringCount%10) >= 5)? Color.white : Color.red;
					}
				}
	
				updateGUI();
				
				// The boss counts as beaten when its HP is at or below zero, or when it was alive
				// and its HP_Boss reference now tests false. Otherwise, running out of time fails
				// the level.
				if((HP_Boss && HP_Boss.getHP() <= 0)
				|| (isBossAlive && !HP_Boss)
				)
				{
					gameResult = GAME_RESULT.LEVEL_CLEAR;
					doGameOver();
					return;
				}
				else if(timeLeft <= 0)
				{
					gameResult = GAME_RESULT.LEVEL_FAIL;
					doGameOver();
					return;
				}
				break;
			case GameMode.Hunting:
				updateGUI();
				// The hunt ends when missed prey reach preyMissMax. It is cleared if huntingMeat
				// has reached level data column 2.
				if(preyMissCnt >= preyMissMax)
				{
					gameResult = (huntingMeat >= current_level_data[2])? GAME_RESULT.LEVEL_CLEAR : GAME_RESULT.LEVEL_FAIL;	
					doGameOver();
					return;
				}
				break;
			case GameMode.Assault:
			
				// In Assault, surviving until the timer runs out counts as a clear.
				timeLeft -= Time.deltaTime;
				
				updateGUI();
				
				if(timeLeft <= 0)
				{
					gameResult = GAME_RESULT.LEVEL_CLEAR;
					doGameOver();
					return;
				}
				break;
			}
			
			
			//시간이 0초보다 작으면 다음 wave가 표시가 된다.
            if (wavePassTime >= waveLimitTime && currentNpcCount <= generateOverlap_count && generateNpcCount <= 0)
            {
                // The enclosing test advances a wave only after wavePassTime reaches
                // waveLimitTime, no more than generateOverlap_count NPCs remain, and none are
                // still pending. Below the wave count, the next wave starts after the interval
                // check.
                if (currentWaveIndex < current_level_data[LEVEL_DATA_COL.WAVE_COUNT])
                {			
					if(checkWaveInterval(false))//wave 마다 표시 다음 웨이브가 나와줌.
						{
							// In teaching sub level 0, at wave 1 with teach step 2, the teaching
							// popup is shown instead of the next wave. Both NPC types are set to
							// -1, and the frame ends without advancing.
							if(ConstInstance.isTeaching())
							{
								if(ConstInstance.teachingSubLevel == 0 && currentWaveIndex == 1 && gameTeachHandler.getTeachStep() == 2)
								{
									gameTeachHandler.showGameTeach(true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep());
									currentNPCType = -1;
									nextNPCType = -1;
									return;
								}
							}
							setNextWave(false);
								
						}
				
                }
                else
                {
                    // After the last wave, with no NPCs left outside hostage mode: Campaign and
                    // Snipe are cleared. The other listed modes refill with unlimited NPCs, jump
                    // currentWaveIndex to unlimitedWaveIdx and keep going. VIP does nothing.
                    if (currentNpcCount <= 0 && !isHostageMode)
                    {
                        switch (ConstInstance.gameMode)
                        {
                        case GameMode.Campaign:
                        case GameMode.Snipe:
                            gameResult = GAME_RESULT.LEVEL_CLEAR;

                            doGameOver();
                            break;

                        case GameMode.Assault:
                        case GameMode.Survival:
                        case GameMode.Hostage:
                        case GameMode.Boss:
					    case GameMode.Hunting:
						    prepareGenerateHuntingUnlimitedNpc();
						    currentWaveIndex = unlimitedWaveIdx;
						    setNextWave(false);
						    break;
                        case GameMode.VIP:
                            break;
                        }
                    }
                }
            }
            else
            {
                // Until a wave can advance, the wave timer runs and spawning continues.
                wavePassTime += Time.deltaTime;
                generateNpcCheck(false);
				
				// A teaching popup is shown at step 0 or 1 in wave 1, or at step 3 in wave 2, once
				// the current NPC type is 0 or spawning has finished. Steps 1 and 3 apply only to
				// sub level 0. Returning ends the frame.
				if(ConstInstance.isTeaching()){
					if(currentWaveIndex == 1 && gameTeachHandler.getTeachStep() == 0){
						if(currentNPCType == 0 || generateNpcCount ==0){
							gameTeachHandler.showGameTeach(true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep());
							return;
						}
					}
					
					if(currentWaveIndex == 1 && gameTeachHandler.getTeachStep() == 1){
						if(currentNPCType == 0 || generateNpcCount ==0){
							if(ConstInstance.teachingSubLevel == 0){
								gameTeachHandler.showGameTeach(true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep());
								return;
							}
						}
					}
					if(currentWaveIndex == 2 && gameTeachHandler.getTeachStep() == 3){
						if(currentNPCType == 0 || generateNpcCount ==0){
							if(ConstInstance.teachingSubLevel == 0){
								gameTeachHandler.showGameTeach(true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep());
								return;
							}
						}
					}
					
					// Sub levels 1 and 2 show step 1 when the next NPC type is 3 or 2
					// respectively. These calls do not return.
					if(gameTeachHandler.getTeachStep() == 1 && nextNPCType == 3 && ConstInstance.teachingSubLevel == 1)
						gameTeachHandler.showGameTeach(true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep());
					else if(gameTeachHandler.getTeachStep() == 1 && nextNPCType == 2 && ConstInstance.teachingSubLevel == 2)
						gameTeachHandler.showGameTeach(true, ConstInstance.teachingSubLevel, gameTeachHandler.getTeachStep());
					
				}
				
            }
		}
		else if(gameStatus == GAME_STATUS_GAMEOVER)
		{
			
			// Waits gameOverTimePeriod real seconds after gameOverTimePass, and then for the
			// stage-level object to be gone.
			if(Time.realtimeSinceStartup > (gameOverTimePass + gameOverTimePeriod))
			{
				if(myShowStageLevelObject == null)
				{
					if(Debug.isDebugBuild)
						Debug.Log(" GameOver !!!");
					
					if(gui_failMask)
						gui_failMask.SetActive(false);
					
					// The status changes before the work below, so this block runs only once.
					gameStatus = GAME_STATUS_RESULT;
					
					// Some modes overwrite result slots. Boss stores the remaining time in slot 8,
					// clamped at zero, so -1.3 gives 0. Hostage, VIP and Hunting store saves, VIP
					// health or meat in slot 2. Hunting also puts the best combo in slot 0.
					int[] resultArray = playerInfo.getResult();
					
					switch(ConstInstance.gameMode)
					{
					case GameMode.Assault:
						break;
					case GameMode.Boss:
						resultArray[8] = (int)Mathf.Max(0, timeLeft);
						break;
					case GameMode.Hostage:
						resultArray[2] = hostageSaveCount;
						break;
					case GameMode.Survival:
						break;
					case GameMode.VIP:
						resultArray[2] = (int)Mathf.Max(0, ai_VIP.getHP());
						
						break;
					case GameMode.Hunting:
						resultArray[2] = huntingMeat;
						// The current combo is counted before the best combo is reported.
						bestHuntingCombo = Mathf.Max(bestHuntingCombo,currentHuntingCombo);
						resultArray[0] = bestHuntingCombo;
						break;
					}
					
					gameResultHandler.updateResults(resultArray, gameResult == GAME_RESULT.LEVEL_FAIL);
					
					NGUITools.SetActive(gamePanel.gameObject, false);
					
					setPause(true);
					clearAnimatedNGUI();
					
					// Weapon mode 1 is recorded as the secondary weapon being selected.
					ConstInstance.useSecondaryWeapon = (inputControl.getWeaponMode() == 1); //save unlock ui select

					if(Debug.isDebugBuild)
						Debug.Log("inputControl.getWeaponMode()="+inputControl.getWeaponMode());
					
					// When revive was skipped, the state is reset and the GunShop scene is loaded
					// on its upgrade page, on the tab that matches the weapon mode. Otherwise the
					// result screen opens and the unlock, rating and trial popups are checked in
					// that order.
					if(reviveState == REVIVE_STATE.REVIVE_SKIP)
					{
						reset();
						
						ConstInstance.openStorefromGame = true;
						ConstInstance.openUpgradingPage = true;
						ConstInstance.GunShopUpgradeTabIndex = (inputControl.getWeaponMode() == 1)? 1 : 0;
						
						ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("GunShop", true);
					}
					else
					{
						gameResultHandler.showGameResult(true);
						
						gameResultHandler.checkUnlockPopUp();
						gameResultHandler.checkRatingPopUp();
						gameResultHandler.checkTrialPopUp();
					}
						
				}
			}
		}
		else if(gameStatus == GAME_STATUS_RESULT)
		{
		}
		else if(gameStatus == GAME_STATUS_PAUSE)
		{
			// The paused state does no work of its own.
			if(isPause)
				return;
		}
		else if(gameStatus == GAME_STATUS_SLOWMOTION)
		{
			// With useVELNENO_IAP set, the revive prompt never times out here. Otherwise passing
			// askReviveTimeCnt cancels the revive.
			if(reviveState == REVIVE_STATE.REVIVE_ASK)
			{
				//활성화 될때까지 기다린다.
				if(ConstInstance.useVELNENO_IAP)
				{
					// do nothing
				}else if(askReviveTimeCnt < Time.realtimeSinceStartup)
				{
					// askReviveTimeCnt is a deadline on the realtimeSinceStartup clock, and
					// passing it cancels the revive.
					doReviveCancel();
				}
				else if(!isPaused() && askReviveTimeCnt < (Time.realtimeSinceStartup+askReviveTime-0.5f))//0.5f는 서버와 클라이언트간 갭
				{
					// Pauses once fewer than askReviveTime - 0.5 seconds remain before the
					// deadline. With askReviveTime 5, that is once less than 4.5 s remain. The
					// isPaused test stops it from repeating.
					setPause(true);
				}

			}
			else if(reviveState == REVIVE_STATE.REVIVE_READY || reviveState == REVIVE_STATE.REVIVE_FAIL || reviveState == REVIVE_STATE.REVIVE_SKIP)
			{
				// A revive that is ready, failed or skipped ends the game through doGameOver.
				doGameOver();
			}
			
        }
		
	}
	
}
