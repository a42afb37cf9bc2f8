/*
 * Swaps the sprite shown by one UI sprite to a name supplied by the caller.
 */
using UnityEngine;

public class ChangeUISprite:MonoBehaviour
{
    public UISprite sprite;
    
    // Use this for initialization
    public virtual void Start () {
	}
    
    public void changeSprite( string _spriteName ) {
        sprite.spriteName = _spriteName;
    }
}
