
/*
 * Switches a scene between a safe-house view and a slot view by toggling two object groups from
 * the static showSafeHouse flag, and returns to the main menu on back. setView has to be called
 * before this scene's Awake runs, because setCameraObject reads the flag only there. When
 * useEditor is set, isSafeHouse overrides the flag.
 */
using UnityEngine;
using Paladin.Util;

[System.Serializable]
public class SafeHouseMain : MonoBehaviour{
	
	public bool useEditor = false;
	public bool isSafeHouse;
	

	[System.NonSerialized]
	public static bool showSafeHouse = true;
	
	public GameObject[] safeHouseObject;
	public GameObject[] slotObject;
	
	public virtual void Awake() {
		if (useEditor) showSafeHouse = isSafeHouse;
		
		setCameraObject();
	}
	
	public virtual void Start(){
		ScreenParameter.updateScale(1);
	}
	
	public virtual void Update() {
		
		// The back input leaves the scene only while the safe-house view is shown.
		if (showSafeHouse && Utility.onBack_check()) openMainMenu();
		
	}
		
	public static void setView(bool _showSafeHouse){
		showSafeHouse = _showSafeHouse;
	}
	
	
	public virtual void setCameraObject () {
	
		if (safeHouseObject != null){
			for (int i = 0; i < safeHouseObject.Length; i++) safeHouseObject[i].SetActive(showSafeHouse);
		}
		
		if (slotObject != null){
			for (int i = 0; i < slotObject.Length; i++) slotObject[i].SetActive(!showSafeHouse);
		}
	}
		
	
	
	public virtual void onButtonHelp(GameObject gameObject){
	
		ConstInstance.PlaySound(ConstInstance.Sound.HelpButtonClick);
		if (Debug.isDebugBuild) Debug.Log("SafeHouseMain onButtonHelp()");
	}
	
	public virtual void onButtonBack(GameObject gameObject){
		openMainMenu();
	}
	
	public virtual void openMainMenu(){
	
		ConstInstance.PlaySound(ConstInstance.Sound.ButtonClick);
		if (Debug.isDebugBuild) Debug.Log("SafeHouseMain onButtonBack()");
		ConstInstance.instance.levelLoadFade.FadeAndLoadLevel("MainMenu", true);
	}
}
