// The start's stand-in for the enemy prefab files: enemy ships on layer 14 and the weapons they
// carry (guns, turrets, missiles, beams, an actuator). Their shots take layers 15/16 when fired.
using UnityEngine;

static partial class Scene
{
	static GameObject Ship (string name)
	{
		// Loads by path only, so the ship must have been registered by Enemy first.
		return Resources.Load<GameObject>("Enemy Ships/" + name);
	}

	// An enemy that flies its path, is invulnerable until the crossing line and explodes into credits.
	static GameObject Enemy (string name, int hitPoints, int credits, float speed, float width, float height)
	{
		// Enemy ships go on layer 14, and the credits value is also the score.
		GameObject enemy = Prefab("Enemy Ships/" + name, 14);
		Sprite(enemy, name);
		Box(enemy, width, height);
		Add<Rigidbody2D>(enemy);
		GenericAIScript ai = Add<GenericAIScript>(enemy);
		ai.speed = speed;
		ai.credits = ai.scorePoints = credits;
		DamageControlSystemScript damage = Add<DamageControlSystemScript>(enemy);
		damage.hitPoints = damage.hitPointsMax = hitPoints;
		damage.Invulnerability = true;
		// Only ships wider than 3 get the large explosion: the two battleships at width 6. All
		// others, at 2.5 or less, get the small one.
		damage.explosionAnimation = width > 3f ? largeExplosion : smallExplosion;
		damage.hitObject = Obj("Hit Flash", enemy);
		Sprite(damage.hitObject, "hit flash");
		damage.bulletHitSound = Clip("enemy hit");
		return enemy;
	}

	static GameObject[] Mounts (GameObject ship, string name, int count, float y)
	{
		GameObject[] mounts = new GameObject[count];
		// x = (i − (count − 1)/2)·1.5 centres the row on the ship. Count 3 gives −1.5, 0, 1.5;
		// count 2 gives −0.75, 0.75; count 1 gives 0; count 0 gives an empty array. The 2f keeps
		// the halving fractional.
		for (int i = 0; i < count; i++) mounts[i] = Obj(name + " " + i, ship, (i - (count - 1) / 2f) * 1.5f, y);
		return mounts;
	}

	// Guns, turrets and missiles mounted by name, fired in cycles by a WeaponsAIScript that stays
	// off until the crossing line (or an actuator) turns it on.
	static WeaponsAIScript Armed (GameObject ship, string[] guns, string[] turrets, string[] missiles, float delay, float duration, float pause)
	{
		// Names and mounts are paired by index, and Mounts makes each array exactly as long as its
		// name list.
		WeaponSystemScript weapons = Add<WeaponSystemScript>(ship);
		weapons.gunName = guns;
		weapons.gunMountLocation = Mounts(ship, "Gun Mount", guns.Length, 1f);
		weapons.turretName = turrets;
		weapons.turretMountLocation = Mounts(ship, "Turret Mount", turrets.Length, 0f);
		weapons.missileName = missiles;
		weapons.missileMountLocation = Mounts(ship, "Missile Mount", missiles.Length, -0.5f);
		WeaponsAIScript ai = Add<WeaponsAIScript>(ship);
		ai.enabled = false;
		// Guns and turrets share delay, duration and pause, and only the turret gets a tracking
		// delay. Missile timing is set separately where needed.
		ai.gunDelayFire = ai.turretDelayFire = delay;
		ai.gunFireDuration = ai.turretFireDuration = duration;
		ai.gunPauseFire = ai.turretPauseFire = pause;
		ai.turretDelayTrack = 0.3f;
		return ai;
	}

	static TurretWeaponSystemScript Turret (GameObject go, GameObject shot)
	{
		Add<AudioSource>(go);
		TurretWeaponSystemScript turret = Add<TurretWeaponSystemScript>(go);
		// Turrets fire for the enemy side and aim at objects tagged "Player", the player ship's
		// tag.
		turret.gunOwner = TurretWeaponSystemScript.GunOwner.enemy;
		turret.shot = shot;
		turret.shotSpawn = Obj("Shot Spawn", go, 0f, 0.8f).transform;
		turret.lockOnTarget = Obj("Lock On Target", go);
		turret.turretImage = Obj("Turret Image", go);
		Sprite(turret.turretImage, "turret");
		turret.turningRate = 50f;
		turret.fireRate = 0.8f;
		turret.targetTagName = "Player";
		turret.muzzleSound = Clip("turret fire");
		return turret;
	}

	static GameObject EnemyTurret (GameObject ship, float x, GameObject shot)
	{
		// The name comes from x, so the Blueship's two turrets are "Turret -1" and "Turret 1".
		GameObject go = Obj("Turret " + x, ship, x, 0f);
		Sprite(go, "turret");
		EnemyTurretWeaponSystemScript turret = Add<EnemyTurretWeaponSystemScript>(go);
		turret.shot = shot;
		turret.shotSpawn = Obj("Shot Spawn", go, 0f, 0.8f).transform;
		turret.lockOnTarget = Obj("Lock On Target", go);
		turret.turningRate = 50f;
		turret.fireRate = 1f;
		turret.targetTagName = "Player";
		return go;
	}

	// A missile that waits on its launcher until ignition; delayTrack 0 makes it fly straight.
	static void Missile (string path, float delayTrack)
	{
		// Enemy missiles go on layer 16.
		GameObject missile = Prefab(path, 16);
		Sprite(missile, path);
		Box(missile, 0.4f, 1f);
		Add<Rigidbody2D>(missile);
		Add<AudioSource>(missile);
		HomingMissileScript homing = Add<HomingMissileScript>(missile);
		homing.missileType = HomingMissileScript.MissileType.enemyNormal;
		homing.speed = 12f;
		homing.turningRate = 120f;
		// Homing missiles wait 0.3 s before tracking; dumb ones get 0.
		homing.delayTrack = delayTrack;
		homing.trackTargetDuration = 2f;
		homing.targetTagName = "Player";
		homing.launchSound = Clip("missile launch");
		homing.lockOnTarget = Obj("Lock On Target", missile);
		homing.exhaust = Hidden(Obj("Exhaust", missile, 0f, -0.6f));
		Sprite(homing.exhaust, "missile exhaust");
		MissilePropertiesScript properties = Add<MissilePropertiesScript>(missile);
		properties.damage = 2;
		properties.explosionAnimation = smallExplosion;
		properties.exhaustTrail = Obj("Exhaust Trail", missile, 0f, -0.8f);
		Add<ParticleSystem>(properties.exhaustTrail);
	}

	static void RegisterEnemyWeapons ()
	{
		// One enemy shot, damage 1 at speed 12, is shared by the enemy gun, the turret, the crab
		// and the Blueships.
		GameObject shot = Shot("Weapons/Enemy Shot 1", 1, 12f);
		Gun(Prefab("Weapons/Enemy Gun 1", 14), shot, GunScript.GunOwner.enemy, 0.3f, Clip("enemy gun"));
		Turret(Prefab("Weapons/Enemy Turret 1", 14), shot);
		Missile("Weapons/Enemy Homing Missile 1", 0.3f);
		Missile("Weapons/Enemy Dumb Missile 1", 0f);

		GameObject beam = Prefab("Weapons/Enemy Beam");
		Add<LineRenderer>(beam);
		Sprite(beam, "enemy beam");
		BeamPropertiesScript properties = Add<BeamPropertiesScript>(beam);
		properties.damage = 1;
		properties.beamDurationTime = 0.8f;
		properties.beamWidth = 0.3f;
		properties.damageType = BeamPropertiesScript.DamageType.player;
		properties.beamHitObject = Prefab("WeaponsEffect/Beam Hit");
		Sprite(properties.beamHitObject, "beam hit");
	}

	// Blueship weapons: two tracking turrets and a pair of missiles (homing or dumb) on timers.
	static void Blueship (GameObject ship, bool gun, float missileDelay)
	{
		// Both branches set the same turret and missile fields on different scripts, and only the
		// gun branch adds a nose gun. The right missile fires 0.5 s after the left: a delay of 3
		// gives 3 and 3.5.
		GameObject shot = Resources.Load<GameObject>("Weapons/Enemy Shot 1");
		GameObject turret1 = EnemyTurret(ship, -1f, shot), turret2 = EnemyTurret(ship, 1f, shot);
		GameObject missileL = Obj("Missile Mount L", ship, -1.2f, -0.5f), missileR = Obj("Missile Mount R", ship, 1.2f, -0.5f);
		if (gun) {
			Blueship3WeaponSystemScript weapons = Add<Blueship3WeaponSystemScript>(ship);
			weapons.gunMounted1 = Gun(Obj("Nose Gun", ship, 0f, 1f), shot, GunScript.GunOwner.enemy, 0.3f, Clip("enemy gun")).gameObject;
			weapons.gunDelayFire = 2f;
			// The nose gun fires after 2 s, for 0.5 s, then pauses for 3 s.
			weapons.gunFireDuration = 0.5f;
			weapons.gunPauseFire = 3f;
			weapons.turretMounted1 = turret1;
			weapons.turretMounted2 = turret2;
			weapons.turretDelayFire = 1f;
			weapons.turretFireDuration = 2f;
			weapons.turretPauseFire = 2f;
			weapons.turretDelayTrack = 0.5f;
			weapons.missileMountedL1 = missileL;
			weapons.missileMountedR1 = missileR;
			weapons.missileDelayFireL1 = missileDelay;
			weapons.missileDelayFireR1 = missileDelay + 0.5f;
		} else {
			Blueship2WeaponSystemScript weapons = Add<Blueship2WeaponSystemScript>(ship);
			weapons.turretMounted1 = turret1;
			weapons.turretMounted2 = turret2;
			weapons.turretDelayFire = 1f;
			weapons.turretFireDuration = 2f;
			weapons.turretPauseFire = 2f;
			weapons.turretDelayTrack = 0.5f;
			weapons.missileMountedL1 = missileL;
			weapons.missileMountedR1 = missileR;
			weapons.missileDelayFireL1 = missileDelay;
			weapons.missileDelayFireR1 = missileDelay + 0.5f;
		}
	}

	static void RegisterEnemies ()
	{
		// These are the prefab paths registered in RegisterEnemyWeapons.
		string gun = "Weapons/Enemy Gun 1", turret = "Weapons/Enemy Turret 1", missile = "Weapons/Enemy Homing Missile 1";
		// An empty list gives Armed zero mounts of that kind.
		string[] none = new string[0];
		GameObject shot = Resources.Load<GameObject>("Weapons/Enemy Shot 1");

		// The Fighter has 1 HP, 10 credits, speed 10 and one gun centred at x 0.
		Armed(Enemy("Fighter", 1, 10, 10f, 1.5f, 1.5f), new[] { gun }, none, none, 1f, 0.3f, 3f);
		GameObject scout = Enemy("Scout", 2, 20, 12f, 1.5f, 1.5f);
		Armed(scout, new[] { gun }, none, none, 2f, 0.3f, 4f);
		// The scout's damage script carries the hull-repair pickup in containedItem1.
		scout.GetComponent<DamageControlSystemScript>().containedItem1 = hullRepair;

		GameObject gunship = Enemy("Gunship", 3, 30, 14f, 2f, 2f);
		EnemyGunPropertiesScript noseGun = Add<EnemyGunPropertiesScript>(Obj("Nose Gun", gunship, 0f, 1f));
		noseGun.shot = shot;
		noseGun.shotSpawn = Obj("Shot Spawn", noseGun.gameObject, 0f, 0.5f).transform;
		noseGun.fireRate = 2.5f;
		// The gunship's nose gun has a fire rate of 2.5 and fires on trigger, with no
		// WeaponsAIScript.
		noseGun.triggerFire = true;

		Armed(Enemy("Turret Ship", 4, 40, 14f, 2f, 2f), none, new[] { turret }, none, 1f, 1.5f, 3f);

		GameObject beamship = Enemy("Beamship", 4, 40, 16f, 2f, 2.5f);
		BeamWeaponPropertiesScript beam = Add<BeamWeaponPropertiesScript>(Obj("Beam Cannon", beamship, 0f, 1.2f));
		beam.shot = Resources.Load<GameObject>("Weapons/Enemy Beam");
		// The beam starts from the cannon's own transform, with no separate spawn child.
		beam.shotSpawn = beam.transform;
		beam.fireRate = 4f;
		beam.triggerFire = true;

		// The crab opens its claws soon after it appears, then raises its turret and starts firing. Its
		// actuator runs from the start, not from the crossing line: finished while the crab is still
		// invulnerable, it has no tween left whose completion could reach a destroyed crab.
		GameObject crab = Enemy("Crab", 4, 50, 16f, 2f, 2f);
		GameObject clawL = Obj("Claw L", crab, -0.6f, 0.6f), clawR = Obj("Claw R", crab, 0.6f, 0.6f);
		Sprite(clawL, "claw");
		Sprite(clawR, "claw");
		// With empty lists, Armed gives only the AI and an empty weapon system. ByInstance then
		// hands that system the gun and turret objects built here.
		WeaponsAIScript crabAI = Armed(crab, none, none, none, 0.5f, 1f, 2f);
		crabAI.activationByActuatorScriptOnly = true;
		WeaponSystemScript crabWeapons = crab.GetComponent<WeaponSystemScript>();
		crabWeapons.setupType = WeaponSystemScript.SetupType.ByInstance;
		// The claw gun is a child of the right claw, so it moves with the claw; it has no muzzle
		// sound.
		crabWeapons.gunMounted = new[] { Gun(Obj("Claw Gun", clawR), shot, GunScript.GunOwner.enemy, 0.3f, null).gameObject };
		crabWeapons.turretMounted = new[] { Turret(Obj("Crab Turret", crab), shot).gameObject };
		Add<AudioSource>(crab);
		ActuatorScript actuator = Add<ActuatorScript>(crab);
		actuator.delay = 0.3f;
		actuator.changeTime = 0.5f;
		// The claws move from (∓0.6, 0.6) out to (∓1.4, 1).
		actuator.componentArray = new[] {
			new ActuatorScript.ComponentStruct { shipComponent = clawL, newPosition = new Vector3(-1.4f, 1f, 0f) },
			new ActuatorScript.ComponentStruct { shipComponent = clawR, newPosition = new Vector3(1.4f, 1f, 0f) } };
		actuator.actionOnMode2 = new[] { ActuatorScript.ActionType.ActivateWeaponsAIonThisGameObject, ActuatorScript.ActionType.RaiseAndActivateTurretOnActionGameObject };
		// This is the turret that the second action raises and activates.
		actuator.actionGameObject = crabWeapons.turretMounted[0];
		actuator.actuatorSound = Clip("actuator");

		// The three homing missiles mount at x −1.5, 0, 1.5 and y −0.5. The shared gun and turret
		// timings are zero because the boat has neither.
		WeaponsAIScript boat = Armed(Enemy("Missile Boat", 3, 40, 16f, 2f, 2f), none, none, new[] { missile, missile, missile }, 0f, 0f, 0f);
		boat.missileDelayFire = 1.5f;
		boat.missileFireDuration = 2f;
		boat.missilePauseFire = 4f;
		boat.missileFireRate = 1f;

		Blueship(Enemy("Blueship2", 6, 60, 16f, 2.5f, 2.5f), false, 3f);
		Blueship(Enemy("Blueship3", 6, 60, 16f, 2.5f, 2.5f), true, 2f);
		// Icarus has 150 HP and 500 credits, two guns at x ±0.75 and two turrets at x ±0.75, and
		// gets the large explosion because its width is 6.
		Armed(Enemy("Battleship Icarus", 150, 500, 18f, 6f, 4f), new[] { gun, gun }, new[] { turret, turret }, none, 1f, 2f, 2f);
		// Nemesis uses the gun variant of the Blueship weapons, with missiles at 4 s and 4.5 s.
		Blueship(Enemy("Battleship Nemesis", 200, 800, 12f, 6f, 4f), true, 4f);
	}
}
