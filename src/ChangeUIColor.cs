/*
 * Recolours one UI widget, using either a fixed preset, caller-supplied RGB values or a boolean
 * choice between blue and white; every method overwrites the widget's whole colour.
 */
using UnityEngine;

public class ChangeUIColor:MonoBehaviour
{
    public UIWidget uiWidget;
    
    
    public void changeBlueColor( ) {
        uiWidget.color = Color.blue;
    }
    
    public void changeCyanColor( ) {
        uiWidget.color = Color.cyan;
    }
    
    public void changeWhiteColor( ) {
        uiWidget.color = Color.white;
    }
    
    public void changeYellowColor( ) {
        uiWidget.color = Color.yellow;
    }
    
    public void changeWidgetColor( float _r, float _g, float _b ) {
        // Components are expected in the 0–1 range; alpha takes the Color default of 1.
        uiWidget.color = new Color( _r, _g, _b );
    }
    
    public void changeColor( bool isBlue ) {
        // True gives blue and false gives white.
        uiWidget.color = (!isBlue) ? Color.white : Color.blue ;
    }
}
