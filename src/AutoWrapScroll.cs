/*
 * Wrap-content list for a scroll view: on start it runs the base setup and then looks up the
 * nearest parent scroll view, keeping any scroll view already assigned in the inspector.
 */
using UnityEngine;

public class AutoWrapScroll : UIWrapContent {
	public UIScrollView scrollView;
    
    private SlotItem slotItem;
	
	public override void Start() {
        base.Start( );
        FindScrollView( );
        
	}

    /// <summary>
    /// Caches the SlotItem component of the row being refreshed before the base class repositions
    /// and reuses it.
    /// </summary>
    public override void UpdateItem(Transform item, int index) {
        slotItem = ((SlotItem)item.GetComponent(typeof(SlotItem)));
        base.UpdateItem(item, index);
        
    }
    
    public override void FindScrollView() {
        UIScrollView sc = NGUITools.FindInParents<UIScrollView>(transform);
        // An inspector-assigned scroll view wins; the parent lookup only fills an empty field.
        if ( scrollView == null ) scrollView = sc;
    }
}
