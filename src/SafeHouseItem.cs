/*
 * One selectable item cell in the safe house list. A caller first sets its type and index. Those
 * two values pick the icon and score text from the static item data and the saved status from the
 * player's item table. The status selects the background, shows the lock icon and hides the score.
 * A click plays a sound and moves the shared focus sprite to the item's x position, so setFocus
 * must have been called beforehand.
 */
using UnityEngine;

public class SafeHouseItem:MonoBehaviour
{
    public UISprite itemBackground;
    
    public UISprite itemSprite;
    public UISprite itemLock;
    public UISprite newAlert;
    
    public UILabel itemScore;
    
    //custom
    private int itemType;
    private int itemIndex;
    
    private bool isLock;
    
    private UISprite uiFocus;
    
    
    /// <summary>
    /// Indexed by the status value; the last two statuses share the owned background.
    /// </summary>
    private string[] itemStatusName = new string[]{
        "board_decoration",
        "board_decoration_own",
        "board_decoration_own"
    };
    
    private SH_ItemStatus itemStatus = SH_ItemStatus.Lock;
    
    // Use this for initialization
    public virtual void Start () {
	    
	}
    
    public void setItemSprite( ) {
        
        // Row layout: field 0 is the icon sprite name and field 2 is the score text.
        string spriteName = LevelData.SafeHouseItemData[itemType][itemIndex][0];
        
        itemSprite.spriteName = spriteName;
        // Resizes the sprite to the icon's native pixel size.
        itemSprite.MakePixelPerfect();
        
        itemScore.text = LevelData.SafeHouseItemData[ itemType ][ itemIndex ][ 2 ];
    }
    
    public bool isLocked( ) {
        return isLock;
    }
    
    public void setNew( bool isNew ) {
        newAlert.gameObject.SetActive( isNew );
    }
    
    public void setItemStatus( ) {
        
        // The saved table stores two entries per item, and the status is the first of them, so
        // item index 3 reads entry 6.
        itemStatus = (SH_ItemStatus)ConstInstance.SafeHouseItems[itemType][(itemIndex*2)];
            
        itemBackground.spriteName = itemStatusName[(int)itemStatus];
        
        isLock = itemStatus == SH_ItemStatus.Lock;
        itemLock.gameObject.SetActive( isLock );
        
        // Any score set by setItemSprite is hidden once the status is applied.
        itemScore.gameObject.SetActive( false );
    }
    
    public int getItemStatus( ) {
        return (int)itemStatus;
    }
    
    public float getItemWidth( ) {
        return itemBackground.width;
    }
    
    public void setItemType( int type ) {
        itemType = type;
    }
    
    public int getItemType( ) {
        return itemType;
    }
    
    public void setItemIndex( int index ) {
        itemIndex = index;
    }
    
    public int getItemIndex( ) {
        return itemIndex;
    }
    
    public void setFocus( UISprite itemFocus) {
        uiFocus = itemFocus;
    }
    
    public void setViewCamera( UIDraggableCamera viewCamera ) {
        // Assumes the same GameObject carries UIDragCamera; it points dragging on this item at the
        // shared view camera.
        UIDragCamera uiDragCam = (UIDragCamera)this.GetComponent(typeof(UIDragCamera));
        uiDragCam.draggableCamera = viewCamera;
    }
    
    public void setButtonMessageTarget( GameObject gameObject ) {
        // Assumes the same GameObject carries UIButtonMessage; this sends the button's messages to
        // the given object.
        UIButtonMessage btnMsg = (UIButtonMessage)this.GetComponent(typeof(UIButtonMessage));
        btnMsg.target = gameObject;
    }
    
    public virtual void OnClick() {
        OnClick(true);
    }
    
    public void OnClick( bool is_play_sound ) {
        
        if ( Debug.isDebugBuild ) Debug.Log("SafeHouseItem OnClick");
        
        // No click sound plays for an owned item of type 1, even when sound is requested.
        if ( is_play_sound ) if ( !(itemType == 1 && itemStatus == SH_ItemStatus.Own) ) ConstInstance.PlaySound(ConstInstance.Sound.ButtonClick);
        
        float itemPosX = this.gameObject.transform.position.x;
        
        // Only x is copied, so the focus marker slides along its row and keeps its own height and
        // depth.
        uiFocus.gameObject.transform.position = new Vector3( itemPosX, uiFocus.gameObject.transform.position.y, uiFocus.gameObject.transform.position.z);
    }
}
