/*
 * Plays a timed click animation on a UI element. It can swap the sprite shown and show an object
 * holding a loaded 3D character model that plays a named action. Start builds the model once for
 * the chosen action and hides the holder. A click runs doAnimation, which reparents the model,
 * shows it and plays the action. endAnimation runs when ani_time runs out, or when it is called
 * directly or through remoteEndAnimation. It restores the sprite, resets the model tint and hides
 * the holder. The is_ani flag blocks a new click until the current animation has ended.
 */
using UnityEngine;

public class CharacterAnimation:MonoBehaviour
{
    public UISprite uiSprite;
    /// <summary>
    /// Sprite name shown while animating; null or empty leaves the sprite untouched.
    /// </summary>
    public string ani_sprite;
    
    public GameObject ani_Obj;
    
    /// <summary>
    /// Seconds before the animation ends by itself; zero or less means it only ends through an
    /// explicit endAnimation call.
    /// </summary>
    public float ani_time;
    
    public Hut_Action set_action;
    public Shader colorShader;
    
    private bool is_ani;
    /// <summary>
    /// False while a timed animation is counting down; Update only advances the timer then.
    /// </summary>
    private bool auto_ani = true;
    
    private float ani_time_pass;
    
    private string current_sprite = string.Empty;
    
    private GameObject model_go;
    private LayerMask layer;
    
    /// <summary>
    /// Indexed by the Hut_Action value, so its order must match the enum: this gives the action
    /// name passed to the model animator.
    /// </summary>
    private string[] Hut_Action_String = new string[]{
        "Drunk",
        "Gavin"
    };
    
    /// <summary>
    /// Also indexed by Hut_Action: Drunk uses the Enemy layer and Gavin the Player layer.
    /// </summary>
    private string[] Hut_Layer_String = new string[]{
        "Enemy",
        "Player"
    };
    
    // Use this for initialization
    public virtual void Start() {
        
        if ( ani_Obj ) {
            layer = LayerMask.NameToLayer( Hut_Layer_String[(int)set_action] );
            
            if ( !model_go ) {
                switch( set_action ){
                    
                case Hut_Action.Drunk:
                    // Picks a random model index from 0 to 18, because Random.Range with ints
                    // excludes the upper bound.
                    model_go = changeModel( model_go , layer, Random.Range(0,19) , -1, LevelData.EQUIPMENT_WHISKEY, AnimatorData.House );
                break;
                    
                case Hut_Action.Gavin:
                    // Saves the current sprite so an endAnimation call before any click has a name
                    // to restore.
                    if ( uiSprite ) current_sprite = uiSprite.spriteName;
                    
                    model_go = loadModel( model_go , layer, LevelData.MODELcharacter_11_01_01 , LevelData.EQUIPMENT_DESERT_EAGLE, -1, AnimatorData.House );
                break;
                    
                }
                
                // Keeps the model at x = -10 until doAnimation parents it under ani_Obj and zeroes
                // its local position.
                if ( model_go ) model_go.transform.position = new Vector3(-10,0,0);
            }
            
            ani_Obj.SetActive( false );
        }
    }
    
    public virtual void Update() {
        // A non-positive ani_time never clears auto_ani, so this countdown runs only for timed
        // animations.
        if ( auto_ani == false ) {
            ani_time_pass += Time.deltaTime;
            
            if ( ani_time_pass >= ani_time ) endAnimation();
        }
    }
    
    public virtual void OnClick() {
        if ( Debug.isDebugBuild ) Debug.Log("CharacterAnimation OnClick()");
        
        if ( !is_ani ) {
            doAnimation();
        }
    }
    
    public void doAnimation() {
        if ( ani_sprite != null && ani_sprite != string.Empty ) {
            // The sprite shown now is saved only here, just before the swap, so endAnimation can
            // put it back.
            if ( uiSprite != null ) { current_sprite = uiSprite.spriteName; uiSprite.spriteName = ani_sprite; }
        }
        
        if ( ani_Obj ) {
            
            // The model is reparented before the holder is activated, so it appears already placed
            // at the holder's origin.
            if ( model_go ) setTransformPos(model_go, ani_Obj.transform);
            
            ani_Obj.SetActive( true );
            
            if ( model_go ) playModelAct(model_go, Hut_Action_String[(int)set_action]);
        }
        
        is_ani = true;
        
        // For example, ani_time 1.5 starts a countdown that calls endAnimation once 1.5 seconds of
        // frame time have passed.
        if ( ani_time > 0 ) {
            auto_ani = false;
            
            ani_time_pass = 0;
        }
    }
    
    public void endAnimation() {
        if ( Debug.isDebugBuild ) Debug.Log("CharacterAnimation endAnimation()");
        
        if ( ani_sprite != null && ani_sprite != string.Empty ) {
            // Restores the sprite saved in doAnimation.
            if ( uiSprite != null ) uiSprite.spriteName = current_sprite;
        }
        
        if ( ani_Obj ) {
            
            // Resets any tint applied to the model while it was shown.
            setColor( Color.white);
            ani_Obj.SetActive( false );
        }
        
        is_ani = false;
        auto_ani = true;
    }
    
    public void remoteEndAnimation() {
        if ( Debug.isDebugBuild ) Debug.Log("CharacterAnimation remoteEndAnimation()");
        
        if ( uiSprite ) {
            // Ends the animation owned by the CharacterAnimation on the sprite's own GameObject,
            // which may be a different instance from this one.
            CharacterAnimation chAni = ((CharacterAnimation)uiSprite.GetComponent(typeof(CharacterAnimation)));
            chAni.endAnimation();
        }
    }
    
    public void setColor( Color _color ) {
        if ( model_go ) {
            Renderer[] renderers = model_go.GetComponentsInChildren<Renderer>();
            
            foreach(Renderer renderer in renderers) {
                if ( Debug.isDebugBuild ) Debug.Log("CharacterAnimation setColor() shader="+renderer.material.shader.name);
                
                // Renderers not using the Diffuse shader are switched to colorShader before
                // tinting; reading renderer.material gives each renderer its own material
                // instance.
                if ( renderer.material.shader.name != "Diffuse" ) renderer.material.shader = colorShader;
                
                renderer.material.color = _color;
            }
            
        }
    }
    
    /// <summary>
    /// Loads the prefab only when no model exists yet and puts its body on the given layer; an
    /// existing model is just reactivated.
    /// </summary>
    public virtual GameObject loadModel(GameObject _go, LayerMask _layer, int NpcIdx, int EquipIdx1, int EquipIdx2, int animator_idx ) {
        if ( !_go ) {
            _go = LevelData.LoadModelPrefab( NpcIdx, EquipIdx1, EquipIdx2, animator_idx );
           
            
            ModelBodyAnimator modelbodyAnimator = _go.GetComponent<ModelBodyAnimator>();
            modelbodyAnimator.setLayer( _layer );
        }
        
        _go.SetActive( true );
        
        return _go;
    }
    
    /// <summary>
    /// Always destroys any existing model and loads a fresh one, unlike loadModel.
    /// </summary>
    public virtual GameObject changeModel( GameObject _go, LayerMask _layer, int NpcIdx, int EquipIdx1, int EquipIdx2, int animator_idx ) {
        if ( _go ) GameObject.Destroy(_go);
        
        _go = LevelData.LoadModelPrefab( NpcIdx, EquipIdx1, EquipIdx2, animator_idx );
       
        ModelBodyAnimator modelbodyAnimator = _go.GetComponent<ModelBodyAnimator>();
        modelbodyAnimator.setLayer( _layer );
        
        return _go;
    }
    
    public virtual void playModelAct(GameObject _go, string _str) {
        if ( !_go.active ) _go.SetActive( true );
        
        ModelAnimator ma = _go.GetComponent<ModelAnimator>();
        ma.Play( _str );
    }
    
    /// <summary>
    /// Parents the model under the target transform at its origin with unit scale, so it follows
    /// the holder object.
    /// </summary>
    public virtual void setTransformPos(GameObject _go, Transform _tf) {
        _go.transform.parent = _tf;
        _go.transform.localPosition = Vector3.zero;
        _go.transform.localScale = Vector3.one;
    }
}
