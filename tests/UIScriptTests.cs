/*
 * Checks the small UI and effect components one at a time: floating score labels, filled-sprite
 * and click animations, the hut character display, and particle, mirror, follow and self-removing
 * helpers. It also covers NGUI placement, effect prefab swapping by quality level, clip-based
 * renaming, scroll-view lookup and hex colour conversion. Each test builds its objects with Add
 * and advances time with Frames, whose counts the assertions treat as thirtieths of a second.
 * CameraAt places a tagged camera for the tests that map between game and NGUI space.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class UIScriptTests : EngineTest
{
	static Camera CameraAt(string name, Vector3 position, string tag = "Untagged")
	{
		var camera = Add<Camera>(name);
		camera.transform.position = position;
		camera.gameObject.tag = tag;
		return camera;
	}

	[Fact]
	public void A_floating_label_appears_where_the_point_shows_rises_fades_and_goes()
	{
		CameraAt("Main", new Vector3(0, 0, -10), "MainCamera");
		Camera ngui = CameraAt("NGUI", new Vector3(100, 0, 0));
		var label = Add<UILabel>("Score");
		var floating = (AnimatedNGUIObject)label.gameObject.AddComponent(typeof(AnimatedNGUIObject));
		floating.nguiCamera = ngui;

		// The world point (2, 1, 5) lands at x 102, y 1, z 0, offset by the NGUI camera's x of
		// 100.
		floating.setPoition(new Vector3(2, 1, 5), Vector2.zero);
		Near(new Vector3(102, 1, 0), label.transform.position);
		Frames(30);
		// Thirty frames later the label has risen to y 13.5 (1 + 25 × 1/2) and is still visible,
		// with alpha above 0.
		Assert.Equal(1 + 25 * (1f / 2), label.transform.position.y, 2);
		Assert.True(label.color.a < 3f && label.color.a > 0f);

		// One frame with isDynamicMove on moves the label left by 50/30 units; it is gone 30
		// frames after that.
		AnimatedNGUIObject.isDynamicMove = true;
		Frames(1);
		AnimatedNGUIObject.isDynamicMove = false;
		Assert.Equal(102 - 50f / 30, label.transform.position.x, 2);
		Frames(30);
		Assert.False(label);
	}

	[Fact]
	public void A_filled_sprite_fills_step_by_step_once_or_looping_and_other_sprites_are_refused()
	{
		var sprite = Add<UISprite>("Filled");
		sprite.type = UISprite.Type.Filled;
		sprite.gameObject.AddComponent(typeof(AnimatedFilledUISprite));
		// The fill goes in eighths: after 17 frames it reads 3/8, and 50 frames later the
		// play-once sprite has hidden itself.
		Frames(17);
		Assert.Equal(3f / 8, sprite.fillAmount);
		Frames(50);
		Assert.False(sprite.gameObject.activeSelf);

		var loop = Add<UISprite>("Loop");
		loop.type = UISprite.Type.Filled;
		((AnimatedFilledUISprite)loop.gameObject.AddComponent(typeof(AnimatedFilledUISprite))).playOnce = false;
		Frames(91);
		// A looping sprite shows step (int)(time × 2) mod 8 + 1 of 8 and stays active; at
		// Time.time 3.2 that is (6 mod 8 + 1) / 8 = 7/8.
		Assert.Equal(((int)(Time.time * 2) % 8 + 1) / 8f, loop.fillAmount);
		Assert.True(loop.gameObject.activeSelf);

		var simple = Add<UISprite>("Simple");
		simple.fillAmount = 0.5f;
		// A sprite not of type Filled is left alone, so its 0.5 fill is untouched.
		simple.gameObject.AddComponent(typeof(AnimatedFilledUISprite));
		Frames(15);
		Assert.Equal(0.5f, simple.fillAmount);
	}

	[Fact]
	public void A_click_swaps_the_sprite_and_plays_the_animation_for_its_time_ignoring_clicks_meanwhile()
	{
		var sprite = Add<UISprite>("Button");
		sprite.spriteName = "idle";
		var handler = (UISpriteAnimationHandler)sprite.gameObject.AddComponent(typeof(UISpriteAnimationHandler));
		handler.changeSpriteName = "pressed";
		handler.uiSpriteAnimation = Add<UISpriteAnimation>("Animation");
		handler.animationTime = 1f;
		StandIn.PlayFrame();
		Assert.False(handler.uiSpriteAnimation.gameObject.activeSelf);

		// The first click starts the animation. A second click 20 frames in, while it still runs,
		// changes nothing. Once the 1 s time has passed, the sprite goes back to "idle", the name
		// held from the first click, not "other".
		handler.OnClick();
		Frames(20);
		sprite.spriteName = "other";
		handler.OnClick();
		Assert.Equal("other", sprite.spriteName);
		Assert.True(handler.uiSpriteAnimation.gameObject.activeSelf);
		Assert.Equal(3, handler.uiSpriteAnimation.framesPerSecond);
		Frames(11);

		Assert.Equal("idle", sprite.spriteName);
		Assert.False(handler.uiSpriteAnimation.gameObject.activeSelf);
	}

	[Fact]
	public void The_hut_character_shows_and_plays_its_state_on_a_click_then_restores_sprite_and_tint()
	{
		Stage.RegisterPrefabs();
		// Every npc prefab gets a ModelAnimator and a Renderer, so whichever model the hut spawns
		// can be found and checked.
		foreach (string name in System.Enum.GetNames(typeof(MODEL)))
		{
			var prefab = (GameObject)Resources.Load("Prefab/npc/" + name);
			prefab.AddComponent(typeof(ModelAnimator));
			prefab.AddComponent(typeof(Renderer));
		}
		var hut = Add<CharacterAnimation>("Gavin");
		hut.set_action = Hut_Action.Gavin;
		hut.uiSprite = Add<UISprite>("Sprite");
		hut.uiSprite.spriteName = "gavin_idle";
		hut.ani_sprite = "gavin_act";
		hut.ani_Obj = new GameObject("Stage");
		hut.ani_time = 1f;
		hut.colorShader = Shader.Find("Unlit/Color");
		StandIn.PlayFrame();
		// The spawned model sits on the Player layer at (-10, 0, 0), and the animation stage
		// starts hidden.
		var model = Object.FindObjectsOfType(typeof(ModelAnimator)).Cast<ModelAnimator>().Single();
		Assert.Equal(LayerMask.NameToLayer("Player"), model.gameObject.layer);
		Near(new Vector3(-10, 0, 0), model.transform.position);
		Assert.False(hut.ani_Obj.activeSelf);

		// A click swaps to the action sprite, shows the stage, sets the model's state and parents
		// the model under the stage until the 1 s time ends.
		hut.OnClick();
		Assert.Equal("gavin_act", hut.uiSprite.spriteName);
		Assert.True(hut.ani_Obj.activeSelf);
		Assert.Equal("Gavin", model.currentState);
		Assert.Equal(hut.ani_Obj.transform, model.transform.parent);
		Frames(31);

		// After the time the sprite, the hidden stage and a white Diffuse material are restored;
		// setColor leaves the shared prefab's material white.
		Assert.Equal("gavin_idle", hut.uiSprite.spriteName);
		Assert.False(hut.ani_Obj.activeSelf);
		Assert.Equal(Color.white, model.GetComponent<Renderer>().material.color);
		Assert.Equal("Diffuse", model.GetComponent<Renderer>().material.shader.name);
		hut.setColor(Color.red);
		Assert.Equal(Color.white, ((GameObject)Resources.Load("Prefab/npc/" + MODEL.character_11_01_01)).GetComponent<Renderer>().material.color);

		// A hut with no action, stage object or shader set still restores its idle sprite.
		var drunk = Add<CharacterAnimation>("Drunk");
		drunk.uiSprite = Add<UISprite>("DrunkSprite");
		drunk.uiSprite.spriteName = "drunk_idle";
		drunk.ani_sprite = "drunk_act";
		drunk.ani_time = 1f;
		StandIn.PlayFrame();
		drunk.OnClick();
		Frames(31);
		Assert.Equal("drunk_idle", drunk.uiSprite.spriteName);
	}

	[Fact]
	public void Effect_scripts_play_particles_mirror_their_objects_follow_and_remove_themselves()
	{
		var player = Add<ParticlePlayer>();
		player.particleSys = new[] { Add<ParticleSystem>() };
		player.playTime = 0.5f;
		// OnClick plays the particles without looping, and they stop after the 0.5 s play time.
		player.OnClick();
		Assert.True(player.particleSys[0].isPlaying);
		Assert.False(player.particleSys[0].loop);
		Frames(16);
		Assert.False(player.particleSys[0].isPlaying);

		var linked = Add<UIWidget>("Linked");
		var mirror = new GameObject("Mirror");
		mirror.SetActive(false);
		var onOff = (RelativeObjectOnOff)mirror.AddComponent(typeof(RelativeObjectOnOff));
		onOff.retiveObjects = new[] { linked.gameObject };
		// RelativeObjectOnOff turns its linked objects on and off along with its own object.
		// Halfway through a one-second tween to red, the green channel is near 0.5.
		mirror.SetActive(true);
		Assert.True(linked.gameObject.activeSelf);
		mirror.SetActive(false);
		Assert.False(linked.gameObject.activeSelf);
		linked.gameObject.SetActive(true);
		onOff.TweenColorRelativeObjects(Color.red, 1f);
		Frames(15);
		Assert.Equal(0.5f, linked.color.g, 1);

		var follower = Add<MyAnimationEvent>("Follower");
		follower.targetMove = new GameObject("Target").transform;
		follower.targetMove.localPosition = new Vector3(3, 2, 1);
		// The follower copies its target's local position each frame; CloseMySelfTF deactivates
		// it.
		StandIn.PlayFrame();
		Near(new Vector3(3, 2, 1), follower.transform.localPosition);
		follower.CloseMySelfTF();
		Assert.False(follower.gameObject.activeSelf);

		var remover = Add<RemoverMyObject>("Remover");
		remover.removeTime = 0.5f;
		// With a 0.5 s removeTime the object survives 14 frames and is gone by 17.
		Frames(14);
		Assert.True(remover);
		Frames(3);
		Assert.False(remover);
	}

	[Fact]
	public void An_NGUI_placed_object_maps_its_target_to_the_game_camera_when_enabled()
	{
		var placed = new GameObject("Placed");
		placed.SetActive(false);
		var setting = (NGUIPositionSettimg)placed.AddComponent(typeof(NGUIPositionSettimg));
		setting.nguiCamera = CameraAt("NGUI", new Vector3(100, 0, 0));
		setting.gameCamera = CameraAt("Game", new Vector3(0, 0, -10));
		setting.targetTransform = new GameObject("Target").transform;
		setting.targetTransform.position = new Vector3(101, 2, 0);

		// Enabling maps the target's offset from the NGUI camera onto the game camera: x 101 - 100
		// = 1, y 2, at the game camera's z of -10.
		placed.SetActive(true);

		Near(new Vector3(1, 2, -10), placed.transform.localPosition);
	}

	[Fact]
	public void Effects_swap_between_the_low_and_full_prefab_by_the_effect_level_and_play_on_destroy()
	{
		GameObject full = StandIn.Prefab("blood"), low = StandIn.Prefab("blood_low");
		full.AddComponent(typeof(ParticleSystem));
		StandIn.RegisterResource("Prefab/particles/WeaponEffect/blood", full);
		StandIn.RegisterResource("Prefab/particles/WeaponEffect/blood_low", low);

		// At the low effect level the script swaps its particle for the _low prefab; at high it
		// swaps back to the full one.
		ConstInstance.effectLevel = Effect_Level.Low;
		var lowEffect = Add<DestroyScript>("Bullet");
		lowEffect.object1Particle = full;
		StandIn.PlayFrame();
		Assert.Equal(low, lowEffect.object1Particle);

		ConstInstance.effectLevel = Effect_Level.High;
		var fullEffect = Add<DestroyScript>("Grenade");
		fullEffect.object1Particle = low;
		fullEffect.effectKind = EFFECTKIND.Blood;
		StandIn.PlayFrame();
		Assert.Equal(full, fullEffect.object1Particle);

		// destroy plays the particle at once and removes the object within 7 frames of its 0.2 s
		// delay.
		fullEffect.destroy(0.2f);
		Assert.True(Object.FindObjectsOfType(typeof(ParticleSystem)).Cast<ParticleSystem>().Single().isPlaying);
		Frames(7);
		Assert.False(fullEffect);
	}

	[Fact]
	public void Active_animated_children_are_named_after_their_clips()
	{
		var root = Add<RenameAnimationObject>("Root");
		var animation = Add<Animation>("Child");
		animation.clip = new AnimationClip { name = "helicopter_crash" };
		animation.transform.parent = root.transform;
		var hidden = Add<Animation>("Hidden");
		hidden.clip = new AnimationClip { name = "helicopter_fly" };
		hidden.transform.parent = root.transform;
		hidden.gameObject.SetActive(false);

		// Only active children with an Animation are renamed after their clip; the inactive one
		// keeps its name.
		root.RenameByAnimationClip();

		Assert.Equal("helicopter_crash", animation.gameObject.name);
		Assert.Equal("Hidden", hidden.gameObject.name);
	}

	[Fact]
	public void The_wrap_scroll_finds_its_scroll_view_in_its_parents()
	{
		var view = Add<UIScrollView>("View");
		var list = new GameObject("List");
		list.transform.parent = view.transform;
		for (int i = 0; i < 3; i++) new GameObject("Slot" + i).transform.parent = list.transform;
		var wrap = (AutoWrapScroll)list.AddComponent(typeof(AutoWrapScroll));

		// After one frame the scroll view is found on the list's parent.
		StandIn.PlayFrame();

		Assert.Equal(view, wrap.scrollView);
	}

	[Fact]
	public void Colours_go_to_hex_text_and_back()
	{
		var colour = new Color(1f, 0f, 0.2f);
		// Channels are scaled by 255 and rounded to the nearest integer: 0.2 → 51 = 0x33, 0.061 →
		// 15.6 → 0x10, 0.5 → 127.5 → 0x80, 0.499 → 127.2 → 0x7F.
		Assert.Equal("FF0033", HexConverter.RGBToHex(colour));
		Assert.Equal("10807F", HexConverter.RGBToHex(new Color(0.061f, 0.5f, 0.499f)));
		// Converting back restores each channel within 0.001 and sets alpha to 1.
		Color back = HexConverter.HexToRGB("FF0033");
		Assert.Equal(colour.r, back.r, 3);
		Assert.Equal(colour.b, back.b, 3);
		Assert.Equal(1f, back.a);
	}
}
