/*
 * Builds visual-effect components on bare GameObjects, steps EngineHost time, then reads back
 * alphas, positions, textures and spawned clones at chosen moments. Most tests first reset the
 * host or start a fresh play. Objects are then made with Obj, which can leave them inactive until
 * their fields are filled. Several checks read static state that persists between calls, such as
 * VectorLine.Drawn, the list pool and Time.timeScale. So the order of steps inside each test
 * matters.
 */
using System.Linq;
using Forge3D;
using TDTK;
using TMPro;
using UiEffect;
using UnityEngine;
using UnityEngine.UI;
using Vectrosity;
using Xunit;

/// <summary>Effects built on objects as a scene holds them, run on the stand-in clock; helpers.</summary>
public class EffectsTests
{
	/// <summary>
	/// Passes when got lies in [want - within, want + within]. For example, want 0.6 with the
	/// default 0.06 accepts anything from 0.54 to 0.66.
	/// </summary>
	static void Near(float want, float got, float within = 0.06f) { Assert.InRange(got, want - within, want + within); }

	/// <summary>
	/// SetParent with worldPositionStays false keeps local values as set. Passing active false
	/// means components added afterwards do not get Awake or OnEnable until the object is
	/// activated. This lets callers fill fields first.
	/// </summary>
	static GameObject Obj(string name, Transform parent = null, bool active = true)
	{
		var go = new GameObject(name);
		go.transform.SetParent(parent, false);
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// The alpha passed here is the starting alpha that the loop and blink effects begin from.
	/// </summary>
	static Material Mat(float alpha) { var m = new Material((Shader)null); m.color = new Color(1, 0, 0, alpha); return m; }

	[Fact]
	public void FadesBlinksAndGlowsRunOnTheClock()
	{
		Play.Fresh("Map1");
		var image = Obj("Fade").AddComponent<Image>();
		image.color = new Color(1, 0, 0, 1);
		image.gameObject.AddComponent<AlphaLoopChange>();
		var meshShared = Mat(0);
		var mesh = Obj("MatFade").AddComponent<MeshRenderer>();
		mesh.sharedMaterial = meshShared;
		mesh.gameObject.AddComponent<AlphaMaterialLoopChange>();
		var blinkImage = Obj("Blink").AddComponent<Image>();
		blinkImage.color = new Color(1, 0, 0, 1);
		blinkImage.gameObject.AddComponent<ImageAlphaBlink>();
		var modelShared = Mat(1);
		var model = Obj("Model").AddComponent<MeshRenderer>();
		model.sharedMaterial = modelShared;
		model.gameObject.AddComponent<MeshRenderColorBlink>().matColorBlink = Mat(0.5f);
		var burning = Obj("Planet").AddComponent<_2dxFX_BurningFX>();
		burning.gameObject.AddComponent<planetEffect>().planetFX = burning;

		EngineHost.Advance(0.6f);
		Near(0.6f, image.color.a);
		Near(0.6f, mesh.sharedMaterial.color.a);
		// The material assigned at set-up keeps alpha 0 while the renderer's current material
		// reads about 0.6. So the fade writes to a material other than the one first assigned.
		Assert.Equal(0f, meshShared.color.a);
		// The blink is expected at exactly 0.3 alpha at 0.6 s, and at full alpha by 1.2 s.
		Assert.Equal(new Color(1, 0, 0, 0.3f), blinkImage.color);
		Assert.Same(modelShared, model.sharedMaterial);
		EngineHost.Advance(0.6f);
		// At 1.2 s the fade reads 0.8, not 1.2, so it does not keep rising linearly past full
		// alpha.
		Near(0.8f, image.color.a);
		Assert.Equal(1f, blinkImage.color.a);
		// By 1.2 s the colour blink has swapped the renderer's shared material. Deactivating the
		// object at 59 puts the first material back.
		Assert.NotSame(modelShared, model.sharedMaterial);
		Near(0.9f, burning.Colors);
		model.gameObject.SetActive(false);
		mesh.gameObject.SetActive(false);
		Assert.Same(modelShared, model.sharedMaterial);
		EngineHost.Advance(2.4f);
		// The burning effect's Colors value moves from about 0.9 at 1.2 s to about 0.3 at 3.6 s.
		Near(0.3f, burning.Colors);
		Near(0.8f, mesh.sharedMaterial.color.a);

		// The build glow: up to half emission and back in a second, again on an upgrade.
		var plane = Obj("Plane").AddComponent<MeshRenderer>();
		plane.sharedMaterial = Mat(1);
		plane.gameObject.AddComponent<PlaneEffect>();
		// One frame lets the plane effect start before the construct event fires, so the event has
		// something listening.
		EngineHost.Frame();
		var tower = Obj("Tower").AddComponent<UnitTower>();
		TDTK.TDTK.OnTowerConstructing(tower);
		EngineHost.Advance(0.4f);
		// The glow rises at half emission per half second, so 0.4 s in reads 0.4. By 1.2 s it is
		// back to 0.
		Near(0.4f, plane.sharedMaterial.GetColor("_EmissionColor").a);
		EngineHost.Advance(0.8f);
		Near(0f, plane.sharedMaterial.GetColor("_EmissionColor").a);
		TDTK.TDTK.OnTowerUpgrading(tower);
		EngineHost.Advance(0.4f);
		Near(0.4f, plane.sharedMaterial.GetColor("_EmissionColor").a);
		// Switched off mid-glow and on again, the plane glows anew on the next build.
		plane.gameObject.SetActive(false);
		plane.gameObject.SetActive(true);
		TDTK.TDTK.OnTowerConstructing(tower);
		EngineHost.Advance(0.2f);
		// Reading 0.2 after 0.2 s, rather than continuing from the earlier 0.4, shows the glow
		// starts again from zero.
		Near(0.2f, plane.sharedMaterial.GetColor("_EmissionColor").a);
	}

	[Fact]
	public void MoveLoopsBobAroundTheirStart()
	{
		EngineHost.Reset();
		var bob = Obj("Bob");
		bob.transform.localPosition = new Vector3(0, 100, 0);
		bob.AddComponent<MoveLoop>();
		var drag = Obj("Hand").AddComponent<MoveDragBuildLoop>();
		EngineHost.Advance(0.5f);
		// The bob starts at local y 100, peaks about 30 higher at 0.5 s and is back at 100 at 1 s.
		Near(130f, bob.transform.localPosition.y, 0.5f);
		EngineHost.Advance(0.5f);
		Near(100f, bob.transform.localPosition.y, 0.5f);
		// The drag hand is expected at local (-260, 200), within 0.5, after one second.
		Near(-260f, drag.transform.localPosition.x, 0.5f);
		Near(200f, drag.transform.localPosition.y, 0.5f);
	}

	[Fact]
	public void WeaponAndCreepEffectsSpawn()
	{
		EngineHost.Reset();
		// The prefab root is inactive, so templates made by P under it never run their own
		// components. Only their clones do.
		var prefabs = Obj("Prefabs", null, false).transform;
		Transform P(string name) => Obj(name, prefabs).transform;

		var beam = Obj("Beam", null, false);
		var line = beam.AddComponent<LineRenderer>();
		var stun = beam.AddComponent<StunGunBeamControl>();
		// Three one-pixel frames at 0.1 s each. The beam is activated only after these are set.
		stun.BeamFrames = new Texture[] { new Texture2D(1, 1), new Texture2D(1, 1), new Texture2D(1, 1) };
		stun.FrameStep = 0.1f;
		beam.SetActive(true);

		var turret = Obj("Turret").transform;
		turret.position = new Vector3(1, 2, 3);
		var effects = Obj("Effects").AddComponent<EffectController>();
		effects.plasmagunMuzzle = P("PlasmaMuzzle");
		effects.PlasmaGunEffect(turret);
		// The muzzle clone is parented to the turret at the turret's world position.
		Assert.Equal(new Vector3(1, 2, 3), turret.GetChild(0).position);

		var rig = Obj("Rig").AddComponent<TestCharacter>();
		// All four turret fields share one Mount transform, so its child count totals every
		// weapon's spawn.
		rig.LaserImpulseTurret = rig.SeekerTurret = rig.plasmaBeamHeavyTurret = rig.lightningGunBeamTurret = Obj("Mount").transform;
		rig.laserImpulseMuzzle = rig.seekerMuzzle = P("Muzzle");
		rig.plasmaBeamHeavy = rig.lightningGunBeam = P("Ray");
		rig.laserImpulseProjectile = rig.seekerProjectile = P("Shot");
		rig.seekerProjectile.gameObject.AddComponent<F3DProjectile>();
		EngineHost.Frame();
		Assert.Equal(4, rig.SeekerTurret.childCount);
		// The laser and seeker projectiles share the Shot template, so one frame leaves two
		// root-level Shot clones.
		Assert.Equal(2, Object.FindObjectsOfType<GameObject>().Count(g => g.name == "Shot(Clone)" && g.transform.parent == null));

		EngineHost.Advance(0.1f);
		// At 0.1 s the frame index is 1. At 0.3 s in total, three steps of 0.1 wrap 3 mod 3 back
		// to frame 0.
		Assert.Same(stun.BeamFrames[1], line.material.mainTexture);
		EngineHost.Advance(0.2f);
		Assert.Same(stun.BeamFrames[0], line.material.mainTexture);
		beam.SetActive(false);
		EngineHost.Advance(0.2f);
		// After the beam object is deactivated, its texture stays on frame 0 although time passes.
		Assert.Same(stun.BeamFrames[0], line.material.mainTexture);

		var drop = Obj("Drop", null, false);
		var animator = drop.AddComponent<Animator>();
		var dropEffect = drop.AddComponent<DropEffect>();
		dropEffect.ParticleSmokeFly = Obj("Fly", drop.transform);
		var fly = dropEffect.ParticleSmokeFly.AddComponent<ParticleSystem>();
		dropEffect.ParticleSmokeConstruct = P("Smoke").gameObject;
		drop.SetActive(true);
		drop.transform.position = new Vector3(4, 0, 4);
		// Completing the drop spawns the smoke clone at the drop's position, stops the fly
		// particles and sets the animator's NewConstruct flag.
		dropEffect.OnComplete();
		Assert.Equal(new Vector3(4, 0, 4), GameObject.Find("Smoke(Clone)").transform.position);
		Assert.False(fly.isPlaying);
		Assert.Equal(true, animator.parameters["NewConstruct"]);

		var spawner = Obj("Spawner").AddComponent<SpawnEffectController>();
		spawner.EnemyPassEffPrefab = P("Pass").gameObject;
		// One frame lets the spawner start before the creep destination event is raised.
		EngineHost.Frame();
		var creep = Obj("Creep").AddComponent<UnitCreep>();
		creep.transform.position = new Vector3(5, 0, 5);
		TDTK.TDTK.OnCreepDestination(creep);
		Assert.Equal(new Vector3(5, 0, 5), GameObject.Find("Pass(Clone)").transform.position);
	}

	[Fact]
	public void UnitClipsPlay()
	{
		EngineHost.Reset();
		var runner = Obj("Runner");
		var animator = runner.AddComponent<Animator>();
		runner.AddComponent<CreepRun>();

		var unit = Obj("Unit", null, false);
		var clips = unit.AddComponent<Animation>();
		var creep = unit.AddComponent<UnitCreep>();
		var anim = unit.AddComponent<UnitAnimationNew>();
		anim.clipMove = new AnimationClip { name = "Move" };
		anim.clipDestroyed = new AnimationClip { name = "Die", length = 1.5f };
		unit.SetActive(true);
		EngineHost.Advance(3.1f);
		// After 3.1 s the runner's animator has Speed 1 and Destination false.
		Assert.Equal(1f, animator.parameters["Speed"]);
		Assert.Equal(false, animator.parameters["Destination"]);
		Assert.Same(anim, creep.unitAnimation2);
		Assert.Equal("Move", clips.playing);
		// PlayMove sets the Move clip's speed to the given factor.
		anim.PlayMove(2f);
		Assert.Equal(2f, clips["Move"].speed);
		// PlayDestroyed returns the clip length (1.5) and sets the clip to play once.
		// PlayDestination returns 0 here, where no destination clip is assigned.
		Assert.Equal(1.5f, anim.PlayDestroyed());
		Assert.Equal(("Die", WrapMode.Once), (clips.playing, anim.clipDestroyed.wrapMode));
		Assert.Equal(0f, anim.PlayDestination());
		unit.SetActive(false);
		unit.SetActive(true);
		// Re-enabling the unit returns the Animation to the Move clip.
		Assert.Equal("Move", clips.playing);

		// A tower has no move clip: its Start and re-enable run without an exception.
		var log = new System.IO.StringWriter();
		var console = System.Console.Out;
		// Console output is captured only while the tower starts and is re-enabled. It is restored
		// before the captured text is checked for "Exception".
		System.Console.SetOut(log);
		var tower = Obj("Tower", null, false);
		tower.AddComponent<Animation>();
		tower.AddComponent<UnitTower>();
		tower.AddComponent<UnitAnimationNew>();
		tower.SetActive(true);
		EngineHost.Frame();
		tower.SetActive(false);
		tower.SetActive(true);
		System.Console.SetOut(console);
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void LinesRaycastToggleAndFpsCounter()
	{
		EngineHost.Reset();
		var line = Obj("Line").AddComponent<LineRenderer>();
		var toggle = line.gameObject.AddComponent<lineAnimation>();
		var image = Obj("Card").AddComponent<Image>();
		image.gameObject.AddComponent<AutoTurnOffRaycast>();
		Obj("Triangle").AddComponent<DrawLine>();
		var fps = Obj("Fps").AddComponent<ShowFPS>();
		fps.text = Obj("FpsText").AddComponent<Text>();
		EngineHost.Frame();
		// After one frame, lineAnimation has set both widths of the line to 0.
		Assert.Equal((0f, 0f), (line.startWidth, line.endWidth));
		toggle.ToogleActive();
		Assert.False(line.gameObject.activeSelf);
		var drawn = VectorLine.Drawn.Last();
		Assert.Equal(Color.green, drawn.color);
		// The DrawLine component draws a green line whose fourth point equals its first, a closed
		// triangle.
		Assert.Equal(drawn.points[0], drawn.points[3]);
		// SendMessage calls the visibility callbacks directly. Invisible clears raycastTarget and
		// visible sets it again.
		image.gameObject.SendMessage("OnBecameInvisible");
		Assert.False(image.raycastTarget);
		image.gameObject.SendMessage("OnBecameVisible");
		Assert.True(image.raycastTarget);

		// Real time counts, so a slowed game still shows the 30 frames a second the host runs.
		Time.timeScale = 0.5f;
		// 1.2 s of host time covers a full counting second, so the text reads "30".
		EngineHost.Advance(1.2f);
		Assert.Equal("30", fps.text.text);
	}

	[Fact]
	public void ShopAndGiftPatchUiByPath()
	{
		Play.Fresh();
		// The gift shows both its buttons; the shop hides the X2 one by its path every frame.
		var gift = dailyGiftController.instance;
		gift.Show();
		EngineHost.Advance(4f);
		// After 4 s the first gift button is inactive and the second active.
		Assert.Equal((false, true), (gift.Buttons[0].activeSelf, gift.Buttons[1].activeSelf));
		var canvas = GameObject.Find("New UI/Canvas W").transform;
		// Builds the path the shop looks up: New UI/Canvas W/Panel Shop/Khung/Scroll
		// View/Viewport/Diamond 1/Button/TextMeshPro Text. A different name at any level would
		// leave the price untouched.
		var viewport = Obj("Viewport", Obj("Scroll View", Obj("Khung", Obj("Panel Shop", canvas).transform).transform).transform);
		var price = Obj("TextMeshPro Text", Obj("Button", Obj("Diamond 1", viewport.transform).transform).transform).AddComponent<TextMeshProUGUI>();
		price.text = "?";
		Object.FindObjectOfType<newShop>().Show();
		// Showing the shop blanks the price text found by that path.
		Assert.Equal("", price.text);

		var help = PrintHelper.instance;
		var buy = Obj("Buy", canvas).AddComponent<Text>();
		buy.text = "Buy 5 BUY";
		help.ReplaceTextBuyToGet("New UI/Canvas W/Buy");
		help.AddPriceText("New UI/Canvas W/Buy", "$1");
		help.AddPriceText("New UI/Canvas W/Buy", "$2");
		// Both "Buy" and "BUY" are replaced, each keeping its own case.
		Assert.Equal("Get 5 GET", buy.text);
		Assert.Equal("$1", buy.transform.Find("ValvirelPriceText").GetComponent<Text>().text);
		// The second AddPriceText adds no second child and leaves the first price, "$1", in place.
		Assert.Equal(1, buy.transform.childCount);
	}

	[Fact]
	public void CachedNumberStringsAndPooledLists()
	{
		// Number00 keeps the last two digits (123 gives "23"), and Number0 the last digit (47
		// gives "7").
		Assert.Equal(("07", "23", "7"), (StringFormatUtils.Number00(7), StringFormatUtils.Number00(123), StringFormatUtils.Number0(47)));
		// 23 and 123 give the same string instance, so these strings come from a cache, not a
		// fresh format.
		Assert.Same(StringFormatUtils.Number00(23), StringFormatUtils.Number00(123));
		var list = UiEffectListPool<int>.Get();
		list.Add(3);
		UiEffectListPool<int>.Release(list);
		var again = UiEffectListPool<int>.Get();
		Assert.Same(list, again);
		// A released list comes back on the next Get, emptied.
		Assert.Empty(again);
	}
}
