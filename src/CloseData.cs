

/// <summary>
/// Serializable data records that pair a name and a layer with counts, interruption flags and name
/// arrays, with MyAnimatorListSets grouping them into one array; no type has behavior beyond a
/// constructor that copies its arguments into fields.
/// </summary>
[System.Serializable]
public class CloseData {
	public string name;
	public int cnt;


	public CloseData(string _name,int _cnt){


		name = _name;
		cnt = _cnt;
	}



}

[System.Serializable]
public class NeedCloseData{
	public string name;
	public int layer;
	/// <summary>
	/// The one-element default array is replaced by whatever array the constructor receives; only
	/// the reference is stored, so later changes the caller makes to that array show here.
	/// </summary>
	public string[] interName = new string[1];


	public NeedCloseData(string _name,int _layer,string[] _intName){

		name = _name;
		layer = _layer;
		interName = _intName;
	}
	

}

[System.Serializable]
public class MyAnimatorState{
	public string name;
	public int layer;
	public float cnt;

	public MyAnimatorState(string _name,int _layer){
		
		name = _name;
		layer = _layer;
		cnt = 0;
	}	
}

[System.Serializable]
public class MyAnimatorListSet{
	
	public string name;
	public int layer;

	public bool interrupt;
	public bool oneTime;

	public string[] interParamName = new string[1];
	public string[] interName = new string[1];
	public string[] stateName = new string[1];

	/// <summary>
	/// The fifth argument fills interParamName and the sixth fills interName, so passing them in
	/// field order swaps the two arrays.
	/// </summary>
	public MyAnimatorListSet(string _name,int _layer,bool _interrupt,bool _oneTime,string[] _interParamName,  string[] _intName, string[] _stateName)
	{
		name = _name;
		layer = _layer;
		interrupt = _interrupt;
		oneTime = _oneTime;
		interName = _intName;
		stateName = _stateName;
		interParamName = _interParamName;
	}

}

[System.Serializable]
public class MyAnimatorListSets{
	public MyAnimatorListSet[] animatorData;


	public MyAnimatorListSets(MyAnimatorListSet[] _data) => animatorData = _data;

}
