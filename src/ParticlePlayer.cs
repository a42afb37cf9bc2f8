/*
 * Plays a set of particle systems for a fixed time after a click. OnClick starts them and resets
 * the timer, and Update stops them once playTime seconds have passed. Clicks during playback are
 * ignored.
 */
using UnityEngine;

public class ParticlePlayer : MonoBehaviour
{
    public ParticleSystem[] particleSys;
    
    public float playTime;
    
    public bool isLoop;
    
    private float passTime;
    
    private bool isPlay;
    
    // Use this for initialization
    public virtual void Start () {
	    
	}
	
	// Update is called once per frame
	public virtual void Update () {
	    if ( isPlay ) {
            passTime += Time.deltaTime;
            
            // A playTime of zero or less stops the effect on the next frame.
            if ( passTime >= playTime ) {
                isPlay = false;
                setVisible( false );
            }
        }
	}
	
    public virtual void OnClick() {
        if ( !isPlay ) {
            isPlay = true;
            
            passTime = 0;
            
            setVisible( true );
        }
	}
    
    public void setVisible( bool isVisble ) {
        if ( particleSys != null ) {
            for( int i=0 ; i<particleSys.Length ; i++ ) {
                // The loop flag is reapplied on every play and stop, so inspector changes take
                // effect on the next click.
                particleSys[i].loop = isLoop;
                
                if ( isVisble ) particleSys[i].Play();
                else particleSys[i].Stop();
            }
        }
    }
    
}
