/*
 * Tracks one mission event slot as five ints, with checks and transitions on its progress state.
 * An index of -1 marks an empty slot; award lifts the state to 3 and hide sets it to 4. ToIntAry
 * and SetByIntAry copy the fields in one fixed order.
 */
using System;

[Serializable]
public class MissionEvent
{
	public int index		= -1;
	public int eventID		= -1;
	public int eventState	= -1;		// イベント状況　0 :: 未達成、1 :: 未ゲット、2::　未ゲット
	public int rewardKind	= -1;		// 報酬GI種類　0 :: S.P、1 :: DIAMOND
	public int number		= -1;

	public MissionEvent( int _idx, int _event_id, int _state, int _reward, int _num ) {
		index		= _idx;
		eventID		= _event_id;
		eventState	= _state;
		rewardKind	= _reward;
		number		= _num;
	}

	public virtual void setMissionEvent( int _idx, int _event_id, int _reward ) {
		index		= _idx;
		eventID		= _event_id;
		eventState	= 0;
		rewardKind	= _reward;
		number		= 0;
	}

	//--------------------------------------------------------------------------
	// getter
	//--------------------------------------------------------------------------
	public virtual bool getHasMissionEvent() {
		return ( index != -1 );
	}
	
	//--------------------------------------------------------------------------
	// getter
	//--------------------------------------------------------------------------
	public virtual bool getCanChangeEvent() {
		// Both 3 (awarded) and 4 (hidden) count, so a hidden event can also be changed.
		return ( eventState >= 3 );
	}
	
	//--------------------------------------------------------------------------
	// getter
	//--------------------------------------------------------------------------
	public virtual bool getIsHide() {
		return ( eventState == 4 );
	}
	
	public virtual bool checkAward() {
		// Only state 2 is ready to award; 0 and 1 return false.
		return ( eventState == 2 );
	}

	public virtual void award() {
		// Never lowers the state, so a hidden event (4) stays hidden.
		if ( eventState < 3 )
			eventState = 3;
	}

	public virtual void hide() {
		eventState = 4;
	}

	public virtual int[] ToIntAry() {
		return new int[] { index, eventID, eventState, rewardKind, number };	
	}

	public virtual void SetByIntAry( int[] _int ) {
		// Expects at least five elements in ToIntAry order; a shorter array throws
		// IndexOutOfRangeException.
		index		= _int[0];
		eventID		= _int[1];
		eventState	= _int[2];
		rewardKind	= _int[3];
		number		= _int[4];
	}
}
