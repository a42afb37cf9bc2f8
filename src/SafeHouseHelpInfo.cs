/*
 * Help panel for the safe house. Start fills four labels from the localised help strings, with the
 * title wrapped in a highlight colour. Showing the panel activates the animated object, hides the
 * item detail panel and disables the other UI cameras so only the help takes input. Closing
 * re-enables those cameras and hides the animated object.
 */
using UnityEngine;

public class SafeHouseHelpInfo : MonoBehaviour
{
    public UILabel title;
    public UILabel info1;
    public UILabel info2;
    public UILabel info3;
    
    public HexConverter hexConverter;
    
    public Color hightlightColor;
    
    public SafeHouseItemInfo safeHouseItemInfo;
    
    public UICamera[] otherUI;
    
    public GameObject animationObject;
    
    // Use this for initialization
    public virtual void Start () {
        setLayout();
    }
    
    public virtual void setLayout() {
        string rgbColor = HexConverter.RGBToHex(hightlightColor);
        
        // Wraps the title in NGUI's colour tags, "[RRGGBB]" to start the colour and "[-]" to end
        // it, so only the title text is highlighted.
        title.text = "[" + rgbColor + "]" + LevelData.SafeHouseHelpString[ConstInstance.buildLocal][0] + "[-]";
        
        // Each locale row is read at indices 0 to 3: title first, then the three info lines.
        info1.text = LevelData.SafeHouseHelpString[ConstInstance.buildLocal][1];
        info2.text = LevelData.SafeHouseHelpString[ConstInstance.buildLocal][2];
        info3.text = LevelData.SafeHouseHelpString[ConstInstance.buildLocal][3];
    }
    
    public void showHelp( ) {
        animationObject.SetActive( true );
        
        // Hides the item detail panel so the two panels are never shown together; its OnDisable
        // turns the other UI back on, so help turns it off after.
        if ( safeHouseItemInfo && safeHouseItemInfo.gameObject.activeInHierarchy ) safeHouseItemInfo.gameObject.SetActive(false);
        
        // Called after hiding the item panel so the cameras it re-enabled are disabled again.
        setTopUI( true );
    }
    
    public virtual void onButtonShow( ) {
        ConstInstance.PlaySound(ConstInstance.Sound.ButtonClick);
        if ( Debug.isDebugBuild ) Debug.Log("SafeHouseHelpInfo onButtonShow()");
        
        showHelp();
    }
    
    public virtual void onButtonClose( ) {
        ConstInstance.PlaySound(1);
        if ( Debug.isDebugBuild ) Debug.Log("SafeHouseHelpInfo onButtonClose()");
        
        // Cameras are turned back on before the panel hides, so input returns to the rest of the
        // UI.
        setTopUI( false );
        
        animationObject.SetActive( false );
    }
    
    public void setTopUI( bool onTop ) {
        if ( otherUI != null ) {
            // Null entries are skipped; a null array leaves every camera untouched.
            for( int i=0 ; i<otherUI.Length ; i++ ) if ( otherUI[i] ) otherUI[i].enabled = !onTop;
        }
    }
}
