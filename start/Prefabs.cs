// The start's stand-in for the combat prefab files: effects, scenery, the player's ship, guns,
// frames and HUDs, and the stage prefabs. Enemies are in PrefabsEnemies.cs, paths and boundaries
// in PrefabsPaths.cs. Art is blank placeholders.
using UnityEngine;

static partial class Scene
{
	/// <summary>
	/// These are shared across the partial class and stay null until RegisterEffects sets them.
	/// Shot reads shotHit, Enemy, Missile and RegisterFrames read the explosions, the plasma guns
	/// read chargeEffect, and the scout and the test stage carry hullRepair.
	/// </summary>
	static GameObject smallExplosion, largeExplosion, shotHit, chargeEffect, hullRepair;

	/// <summary>
	/// The order carries dependencies. Effects come first for the fields above. Enemy weapons
	/// precede enemies, which load "Weapons/Enemy Shot 1". Scenery and enemies precede stages,
	/// which load star fields and ships by path.
	/// </summary>
	static void RegisterCombatPrefabs ()
	{
		RegisterEffects();
		RegisterScenery();
		RegisterPlayer();
		RegisterPlayerGuns();
		RegisterFrames();
		RegisterEnemyWeapons();
		RegisterEnemies();
		RegisterStages();
	}

	// Placeholder images that the bar and animation scripts load by folder.
	static void Images<T> (string folder, int count) where T : Object
	{
		// For "HUD/Frame Bar" with count 5, this registers "HUD/Frame Bar/0" through "/4", each
		// made as new T("HUD/Frame Bar 0") and so on. T needs a public constructor taking one
		// string, or Activator throws MissingMethodException.
		for (int i = 0; i < count; i++)
			Resources.Register(folder + "/" + i, (T)System.Activator.CreateInstance(typeof(T), folder + " " + i));
	}

	// An effect that plays once and ends itself (its Animator sends EndAnimation), with sound and particles.
	static GameObject Effect (string path, float time)
	{
		GameObject go = Prefab(path);
		Sprite(go, path);
		Add<ParticleSystem>(go);
		Add<ParticleSystemScript>(go);
		Add<AudioSource>(go);
		Add<SoundEffectScript>(go).soundEffect = Clip(path);
		Animator animator = Add<Animator>(go);
		animator.eventFunction = "EndAnimation";
		animator.eventTime = time;
		Add<ExplosionScript>(go);
		return go;
	}

	static AnimationScript Animate (GameObject go, string folder, float speed)
	{
		AnimationScript animation = Add<AnimationScript>(go);
		animation.imageType = AnimationScript.ImageType.sprite;
		animation.imageLocation = folder;
		animation.animationSpeed = speed;
		return animation;
	}

	static void RegisterEffects ()
	{
		Images<Texture2D>("HUD/Frame Bar", 5);
		Images<Sprite>("HUD/Frame Gauge", 4);
		Images<Sprite>("Background/Planet Frames", 4);
		Images<Sprite>("WeaponsEffect/Plasma Charge Frames", 3);

		// The end-animation times are 0.5 s for small explosions, 1 s for large ones and 0.2 s for
		// shot hits.
		smallExplosion = Effect("Explosions/Explosion Small", 0.5f);
		largeExplosion = Effect("Explosions/Explosion Large", 1f);
		shotHit = Effect("Explosions/Shot Hit", 0.2f);

		GameObject smoke = Prefab("WeaponsEffect/Eff_Exhaust Trail (Light Smoke)");
		Sprite(smoke, "light smoke");
		Add<ParticleSystem>(smoke);
		Add<ParticleSystemScript>(smoke);
		Add<ParticleSystemExhaustPersistScript>(smoke);

		chargeEffect = Prefab("WeaponsEffect/Plasma Charge");
		Sprite(chargeEffect, "plasma charge");
		Animate(chargeEffect, "WeaponsEffect/Plasma Charge Frames", 0.1f);

		// The second argument is the layer, 12 here, as the enemies' 14 is. The 1×1 box is the
		// pickup's collider.
		hullRepair = Prefab("Items/PowerUp Hull Repair", 12);
		Sprite(hullRepair, "hull repair");
		Box(hullRepair, 1f, 1f);
		// The pickup reuses the enemy AI and mover but sets doNotIncrementEnemyCounter.
		Add<GenericAIScript>(hullRepair).doNotIncrementEnemyCounter = true;
		Add<MoverScript>(hullRepair).speed = 4f;

		GameObject message = Prefab("Message Centre (Mesh)");
		Add<TextMesh>(message);
		Add<MeshRenderer>(message);
		TextMeshSortingLayerScript sorting = Add<TextMeshSortingLayerScript>(message);
		sorting.SortingLayerName = "Messages";
		// Text meshes draw on the "Messages" sorting layer at order 10.
		sorting.SortingOrder = 10;
		Add<DestroyByTimeScript>(message);
	}

	// Stars and nebulae drift down; their small colliders let the bottom boundary remove them.
	static GameObject Drifter (string path)
	{
		GameObject go = Prefab(path);
		Sprite(go, path);
		Box(go, 0.2f, 0.2f);
		return go;
	}

	static void RegisterScenery ()
	{
		// Stars 1–3 are registered as "Background/Star 1" to "Star 3", the same paths StarField
		// puts in star1Type–star3Type.
		for (int i = 1; i <= 3; i++) {
			GameObject star = Drifter("Background/Star " + i);
			Add<starScript>(star);
			Add<Animator>(star).enabled = false;
		}
		// The nebula is the one drifter with MoverScript, registered at the "Background/Nebula"
		// path that nebulaType uses.
		Add<MoverScript>(Drifter("Background/Nebula"));
		StarField("World 1", -4f);
		StarField("World 2", -6f);
	}

	/// <summary>
	/// All speeds are scaled from the base value. World 1's −4 gives nebula −2, star 1 −4, star 2
	/// −6, star 3 −8, and World 2's −6 gives −3, −6, −9, −12. Spawn-rate ranges are 8–12 for the
	/// nebula and 0.5–1, 1–2, 2–3 for the stars.
	/// </summary>
	static void StarField (string world, float speed)
	{
		GameObject bg = Prefab("Background/Star Field (" + world + ")");
		StarsGeneratorScript stars = Add<StarsGeneratorScript>(bg);
		stars.nebulaType = "Background/Nebula";
		stars.nebulaSpeed = speed / 2f;
		stars.nebulaRateMin = 8f;
		stars.nebulaRateMax = 12f;
		stars.star1Type = "Background/Star 1";
		stars.star1Speed = speed;
		stars.star1RateMin = 0.5f;
		stars.star1RateMax = 1f;
		stars.star2Type = "Background/Star 2";
		stars.star2Speed = speed * 1.5f;
		stars.star2RateMin = 1f;
		stars.star2RateMax = 2f;
		stars.star3Type = "Background/Star 3";
		stars.star3Speed = speed * 2f;
		stars.star3RateMin = 2f;
		stars.star3RateMax = 3f;
		// The planet child sits at (6, 8) and cycles the four "Background/Planet Frames" images.
		GameObject planet = Obj("Planet", bg, 6f, 8f);
		Sprite(planet, "planet");
		Animate(planet, "Background/Planet Frames", 0.25f);
	}

	// A hull part with a collider on its ship's layer, a hit flash and a body for beams to find.
	static DamageControlSystemScript Module (string name, GameObject ship, float x, float y, float size)
	{
		// Returns the damage script rather than the object, so callers set hit points on it and
		// reach the object through .gameObject.
		GameObject module = Obj(name, ship, x, y);
		Sprite(module, name);
		Box(module, size, size);
		Add<Rigidbody2D>(module);
		DamageControlSystemScript damage = Add<DamageControlSystemScript>(module);
		damage.hitObject = Obj("Hit Flash", module);
		Sprite(damage.hitObject, "hit flash");
		return damage;
	}

	// The core ship's modules, exhaust, CoreshipScript and hull: shared by the Coreship prefab and the shop's preview ship.
	static GameObject CoreshipBody (GameObject ship)
	{
		CoreshipScript core = Add<CoreshipScript>(ship);
		string[] names = { "Cockpit", "Wing L", "Wing R" };
		// Module i is named names[i] and placed at (x[i], y[i]); all three arrays must keep length
		// 3 to match the loop and the module arrays.
		float[] x = { 0f, -1f, 1f }, y = { 0.6f, -0.4f, -0.4f };
		core.module = new GameObject[3];
		core.moduleMode2Position = new Vector3[3];
		for (int i = 0; i < 3; i++) {
			DamageControlSystemScript module = Module(names[i], ship, x[i], y[i], 1f);
			module.shipComponent = true;
			module.hitPoints = module.hitPointsMax = 2;
			core.module[i] = module.gameObject;
			// The second-mode position halves each offset: Wing L at (−1, −0.4) gets (−0.5, −0.2),
			// pulling the modules in toward the centre.
			core.moduleMode2Position[i] = new Vector3(x[i] / 2f, y[i] / 2f, 0f);
		}
		core.installTime = 0.5f;
		core.engineExhaust = Obj("Engine Exhaust", ship, 0f, -1.2f);
		Sprite(core.engineExhaust, "engine exhaust");
		Add<ParticleSystem>(core.engineExhaust);
		// The hull script sits on the ship object itself with 20 HP. RegisterPlayer's GetComponent
		// on the ship finds this one, because the module scripts are on children.
		DamageControlSystemScript hull = Add<DamageControlSystemScript>(ship);
		hull.hitPoints = hull.hitPointsMax = 20;
		// Loaded by path, this needs RegisterEffects to have run, both for the Coreship prefab and
		// for the dummy that BuildMainScene builds.
		hull.explosionAnimation = Resources.Load<GameObject>("Explosions/Explosion Large");
		return ship;
	}

	// The ship shop's preview ship, on the default layer so that it never takes part in combat.
	static GameObject BuildCoreshipDummy ()
	{
		return Hidden(CoreshipBody(Obj("Coreship Dummy")));
	}

	static void RegisterPlayer ()
	{
		GameObject hud = Prefab("HUD/CoreshipHUD");
		Add<HUDControllerScript>(hud);
		HUDBarScript bar = Add<HUDBarScript>(Obj("Hull Bar", hud, -0.3f, 0f));
		// filler and fillerTexture are the same child object.
		bar.filler = bar.fillerTexture = Obj("Filler", bar.gameObject);
		Add<GUITexture>(bar.filler);
		bar.valueHUD = 1f;
		bar.requireFlashing = true;
		bar.flashMax = 0.25f;
		bar.flashTime = 0.3f;
		bar.flashOnceTime = 0.2f;
		bar.colorR = bar.colorA = 1f;

		// The Coreship prefab is on layer 8, like the player guns and frames. Its "Player" tag is
		// what enemy turrets and missiles name in targetTagName.
		GameObject ship = CoreshipBody(Prefab("Coreship", 8));
		ship.tag = "Player";
		Add<ShipPropertiesScript>(ship).speed = 15f;
		WeaponSystemScript weapons = Add<WeaponSystemScript>(ship);
		weapons.gunName = new[] { "", "", "" };
		// Mounts are centre (0, 1.2), left (−0.8, 0.6) and right (0.8, 0.6), paired by index with
		// the three gunName entries.
		weapons.gunMountLocation = new[] { Obj("Gun Mount C", ship, 0f, 1.2f), Obj("Gun Mount L", ship, -0.8f, 0.6f), Obj("Gun Mount R", ship, 0.8f, 0.6f) };
		DamageControlSystemScript hull = ship.GetComponent<DamageControlSystemScript>();
		hull.linkToHUD = true;
		// "(Clone)" is the suffix Unity gives instantiated objects, so this names a runtime copy
		// of the CoreshipHUD prefab, not the prefab itself.
		hull.HUDName = "CoreshipHUD(Clone)";
		hull.HUDComponentName = "Hull Bar";
		hull.bulletHitSound = Clip("hull hit");
		hull.flashLowHPObject = Obj("Low Hull Warning", ship);
		Sprite(hull.flashLowHPObject, "low hull warning");

		PlayerControllerScript player = Add<PlayerControllerScript>(Prefab("Player 1"));
		// "Coreship" is the path the ship prefab was registered under above, and the HUD prefab is
		// handed over directly.
		player.shipResources = "Coreship";
		player.CoreshipHUDPreload = hud;
	}

	static GunScript Gun (GameObject go, GameObject shot, GunScript.GunOwner owner, float fireRate, AudioClip sound)
	{
		Add<AudioSource>(go);
		GunScript gun = Add<GunScript>(go);
		gun.shot = shot;
		gun.gunOwner = owner;
		gun.fireRate = fireRate;
		gun.shotSpawn = Obj("Shot Spawn", go, 0f, 0.5f).transform;
		gun.muzzleSound = sound;
		return gun;
	}

	static GameObject Shot (string path, int damage, float speed)
	{
		GameObject shot = Prefab(path);
		Sprite(shot, path);
		Box(shot, 0.3f, 0.8f);
		Add<MoverScript>(shot).speed = speed;
		ProjectilePropertiesScript projectile = Add<ProjectilePropertiesScript>(shot);
		projectile.damage = damage;
		projectile.explosionAnimation = shotHit;
		// The explosion point at y 0.4 is half the 0.8 box height, so hits burst at the shot's
		// front edge.
		projectile.explosionLocation = Obj("Explosion Location", shot, 0f, 0.4f);
		return shot;
	}

	// Blasters 1A-1C fire bolts; Plasma guns 2A-2C charge and fire on release, 2C a beam. Each
	// comes with a silent twin for the second gun of a dual mount.
	static void RegisterPlayerGuns ()
	{
		// The beam goes on layer 9, while bolt and plasma shots are made with no layer argument.
		GameObject beam = Prefab("Weapons/Player Beam", 9);
		Add<LineRenderer>(beam);
		PlayerBeamPropertiesScript beamProperties = Add<PlayerBeamPropertiesScript>(beam);
		beamProperties.damage = 2;
		beamProperties.beamDurationTime = 1f;
		beamProperties.beamHit = Obj("Beam Hit", beam);
		Sprite(beamProperties.beamHit, "beam hit");
		// Indexed by kind: 0–2 are bolts with damage 1–3 at speed 30, 3–4 are plasma with damage 4
		// and 6 at speed 25, and 5 is the beam.
		GameObject[] shots = {
			Shot("Weapons/Player Shot 1", 1, 30f), Shot("Weapons/Player Shot 2", 2, 30f), Shot("Weapons/Player Shot 3", 3, 30f),
			Shot("Weapons/Player Plasma 1", 4, 25f), Shot("Weapons/Player Plasma 2", 6, 25f), beam };
		for (int i = 0; i < 12; i++) {
			int kind = i % 6;
			// For example, i 4 gives kind 4 and "Weapons/Player Gun 2B", and i 10 gives the same
			// kind with " (Silent)" appended and no muzzle clip. Fire rate is 0.25 for blasters
			// and 0.4 for plasma.
			string path = "Weapons/Player Gun " + (kind < 3 ? "1" : "2") + "ABC"[kind % 3] + (i < 6 ? "" : " (Silent)");
			GunScript gun = Gun(Prefab(path, 8), shots[kind], GunScript.GunOwner.player, kind < 3 ? 0.25f : 0.4f, i < 6 ? Clip(path) : null);
			if (kind >= 3) {
				gun.chargeRequired = true;
				gun.chargeTimeLevel1 = 0.5f;
				gun.muzzleCharging1Object = chargeEffect;
				gun.muzzleChargingSound = Clip("plasma charging");
				// Only kind 5, gun 2C, fires the beam.
				gun.isBeam = kind == 5;
			}
		}
	}

	// Frames 0-7: two pods that fly in and dock, each with its own hull and HUD bar, and a pair of
	// guns that fire instead of the core ship's.
	static void RegisterFrames ()
	{
		for (int i = 0; i < 8; i++) {
			GameObject hud = Prefab("HUD/FrameHUD" + i);
			Add<HUDControllerScript>(hud);
			SpriteCustomBarScript gauge = Add<SpriteCustomBarScript>(Obj("Gauge", hud, 0.3f, 0f));
			gauge.imageObject = Obj("Image", gauge.gameObject);
			Sprite(gauge.imageObject, "gauge");
			gauge.spriteStringName = "HUD/Frame Gauge";
			gauge.valueHUD = 1f;

			GameObject frame = Prefab("Player Frames/Frame" + i, 8);
			Add<AudioSource>(frame);
			BFrameScript bframe = Add<BFrameScript>(frame);
			bframe.installTime = 0.6f;
			bframe.leanTweenType = LeanTweenType.easeOutQuad;
			bframe.frameSound = Clip("frame dock");
			bframe.engineExhaust = Hidden(Obj("Engine Exhaust", frame, 0f, -1.5f));
			Add<ParticleSystem>(bframe.engineExhaust);
			bframe.module = new GameObject[2];
			bframe.moduleInitialPosition = new Vector3[2];
			WeaponSystemScript weapons = Add<WeaponSystemScript>(frame);
			weapons.enabled = false;
			weapons.gunName = new string[2];
			weapons.gunMountLocation = new GameObject[2];
			for (int k = 0; k < 2; k++) {
				// side is −1 for k 0 and +1 for k 1. That puts pods at x ∓2, their start points at
				// (∓8, −6), bars at x ∓0.1 and gun mounts at (∓2, 1).
				float side = k * 2 - 1;
				HUDCustomBarScript bar = Add<HUDCustomBarScript>(Obj("Pod Bar " + k, hud, side * 0.1f, 0f));
				bar.imageObject = Obj("Image", bar.gameObject);
				Add<GUITexture>(bar.imageObject);
				bar.imageStringName = "HUD/Frame Bar";
				bar.requireFlashing = true;
				bar.flashMax = 0.25f;
				bar.flashTime = 0.3f;
				bar.colorR = 1f;
				DamageControlSystemScript pod = Module("Pod " + k, frame, side * 2f, 0f, 1.2f);
				// Pod hit points grow with the frame index: frame 0 has 6, frame 7 has 20.
				pod.hitPoints = pod.hitPointsMax = 6 + 2 * i;
				pod.explosionAnimation = smallExplosion;
				pod.linkToHUD = true;
				pod.HUDName = "FrameHUD" + i + "(Clone)";
				// bar.name is the bar object's name, "Pod Bar 0" or "Pod Bar 1", so each pod links
				// to its own bar inside the "FrameHUD" + i clone.
				pod.HUDComponentName = bar.name;
				bframe.module[k] = pod.gameObject;
				bframe.moduleInitialPosition[k] = new Vector3(side * 8f, -6f, 0f);
				// "AABBCCCC"[i] gives frames 0–1 gun 1A, 2–3 gun 1B and 4–7 gun 1C. Pod 1 gets the
				// silent twin, so only pod 0's gun has a muzzle clip.
				weapons.gunName[k] = "Weapons/Player Gun 1" + "AABBCCCC"[i] + (k == 1 ? " (Silent)" : "");
				weapons.gunMountLocation[k] = Obj("Gun Mount " + k, frame, side * 2f, 1f);
			}
			DamageControlSystemScript hull = Add<DamageControlSystemScript>(frame);
			// The frame body's own hull has 1 HP, apart from its two pods.
			hull.hitPoints = hull.hitPointsMax = 1;
		}
	}

	// A stage prefab with its script's BG and enemy1 … enemyN fields set.
	static T Stage<T> (string name, GameObject bg, params GameObject[] enemies) where T : MonoBehaviour
	{
		T stage = Add<T>(Prefab("Levels/" + name));
		// GetField finds public fields by exact name. If T has no "BG" field, GetField returns
		// null and SetValue throws NullReferenceException; a null bg skips the lookup.
		if (bg != null) typeof(T).GetField("BG").SetValue(stage, bg);
		// Ship i goes to "enemy" + (i + 1), so L1S3's six ships fill enemy1–enemy6, and T needs at
		// least as many such fields as ships passed.
		for (int i = 0; i < enemies.Length; i++) typeof(T).GetField("enemy" + (i + 1)).SetValue(stage, enemies[i]);
		return stage;
	}

	static void RegisterStages ()
	{
		Add<LevelControllerScript>(Prefab("Levels/LevelController"));
		// These loads depend on StarField having registered both worlds in RegisterScenery.
		GameObject bg1 = Resources.Load<GameObject>("Background/Star Field (World 1)"), bg2 = Resources.Load<GameObject>("Background/Star Field (World 2)");
		// These are loaded by name from RegisterEnemies, which must already have run.
		GameObject fighter = Ship("Fighter"), scout = Ship("Scout"), gunship = Ship("Gunship"), turretShip = Ship("Turret Ship");
		GameObject beamship = Ship("Beamship"), crab = Ship("Crab"), missileBoat = Ship("Missile Boat");

		Stage<L1S1Script>("L1S1", bg1, fighter, scout, gunship);
		Stage<L1S2Script>("L1S2", bg1, fighter, scout, gunship, turretShip);
		Stage<L1S3Script>("L1S3", bg1, fighter, scout, gunship, turretShip, beamship, crab);
		Stage<L1S4Script>("L1S4", bg1, fighter, scout, gunship, turretShip, missileBoat, crab);
		Stage<L1S5Script>("L1S5", bg1, fighter, scout, gunship, beamship, missileBoat, crab);
		Stage<L1BossScript>("L1 Boss", bg1, Ship("Battleship Icarus"));
		for (int sector = 1; sector <= 3; sector++) {
			// No enemies are passed here, since L2 stages take their ships through the three
			// arrays below.
			L2Script stage = Stage<L2Script>("L2S" + sector, bg2);
			stage.enemyLight = new[] { fighter, scout, gunship };
			stage.enemyMedium = new[] { turretShip, beamship, crab };
			stage.enemyHeavy = new[] { Ship("Blueship2"), Ship("Blueship3"), missileBoat };
			// cycles = sector + 1 gives L2S1 2 cycles, L2S2 3 and L2S3 4; all other settings match
			// across the three.
			stage.cycles = sector + 1;
			stage.amountLight = 4;
			stage.amountMedium = 2;
			stage.amountHeavy = 1;
			stage.waitLight = 1f;
			stage.waitMedium = 1.5f;
			stage.waitHeavy = 2f;
			stage.waitCycle = 3f;
			stage.musicTrack = 2;
			stage.world = "2";
			stage.sector = sector;
		}
		L2BossScript boss = Stage<L2BossScript>("L2 Boss", bg2, Ship("Battleship Nemesis"));
		boss.bossPath1 = "Boss 2A";
		boss.bossPath2 = "Boss 2B";
		boss.enemyName = "Battleship 'Nemesis'";
		boss.stageName = "Rigel Sector";
		boss.musicTrack = 10;
		// The boss carries world "3", sector 1, while the L2 stages carry world "2" and their own
		// sector.
		boss.world = "3";
		boss.sector = 1;
		// A null background skips the BG field, and item1 is the hull-repair pickup.
		Stage<TestLevelScript>("Test Stage", null, fighter, scout, gunship).item1 = hullRepair;
	}
}
