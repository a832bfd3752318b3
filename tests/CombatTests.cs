// Combat through the started game: the player's flight, fire and frames, hits and rewards, the
// enemies' weapons, scenery and effects, and the rules of damage, missiles and charge guns.
using System.Linq;
using UnityEngine;
using Xunit;

public class CombatTests
{
	/// <summary>
	/// Reads the player ship's hull through Stages.Ship(). After the ship dies, Stages.Ship()
	/// returns null (DamageAndDeathThresholds checks this), and this call would then throw, so
	/// tests that outlive the ship keep the reference they took earlier.
	/// </summary>
	static DamageControlSystemScript Hull()
	{
		return Stages.Ship().GetComponent<DamageControlSystemScript>();
	}

	/// <summary>
	/// Finds objects by exact name, including any "(Clone)" suffix, by going through every
	/// component found. Distinct folds an object that carries several components into one entry, so
	/// Assert.Single counts objects, not components.
	/// </summary>
	static GameObject[] Named(string name)
	{
		return Object.FindObjectsOfType<Component>().Select(c => c.gameObject).Where(go => go.name == name).Distinct().ToArray();
	}

	// The components of that type on the object's children, grandchildren and so on.
	static T[] Below<T>(GameObject go) where T : Component
	{
		// Walks depth first and lists each child before its own descendants. Only the first
		// component of type T on each object is taken (GetComponent), and objects without one drop
		// out through the null filter. The object passed in is never part of the result.
		return go.transform.Cast<Transform>().SelectMany(child => Below<T>(child.gameObject).Prepend(child.GetComponent<T>())).Where(c => c != null).ToArray();
	}

	[Fact]
	public void FlightAndFire()
	{
		Game game = Play.Start(true);
		game.Run("wait 0.5");
		Transform ship = Stages.Ship().transform;
		// After the first half second the ship sits at its start point, the same point
		// CombatAndRewards checks after the ram.
		Assert.Equal(new Vector3(0f, -15f, 0f), ship.position);
		game.Run("axis Horizontal 1", "wait 2");
		Assert.Equal(10f, ship.position.x);
		game.Run("axis Horizontal 0", "axis Vertical 1", "wait 3");
		Assert.Equal(12f, ship.position.y);
		// 360, 640 is the middle of the stub's 720 by 1280 screen. Holding the touch for 2 s is
		// expected to bring the ship to (0, 3) before the release.
		game.Run("axis Vertical 0", "touch 360 640", "wait 2", "release");
		Assert.Equal(0f, ship.position.x, 2);
		Assert.Equal(3f, ship.position.y, 2);

		game.Run("axis Fire1 1", "wait 0.5");
		ProjectilePropertiesScript[] shots = Object.FindObjectsOfType<ProjectilePropertiesScript>();
		Assert.InRange(shots.Length, 2, 3);
		Assert.All(shots, shot => Assert.Equal(9, shot.gameObject.layer));
		Assert.All(shots, shot => Assert.True(shot.transform.position.y > ship.position.y + 1f));

		GameObject hud = GameObject.Find("Player 1(Clone)/CoreshipHUD(Clone)");
		Assert.Equal(0.9f, hud.transform.position.y, 3);
		// An enemy shot is spawned 3 units above the ship, turned 180 degrees about z and given
		// layer 15; it is expected to reach the hull within half a second.
		Object.Instantiate(Resources.Load<GameObject>("Weapons/Enemy Shot 1"), ship.position + new Vector3(0f, 3f, 0f), Quaternion.Euler(0f, 0f, 180f)).layer = 15;
		game.Run("wait 0.5");
		// One hit takes the hull from 20 to 19, so the HUD bar reads 19 / 20 = 0.95, and its
		// filler's x scale follows the same value.
		Assert.Equal(19, Hull().hitPoints);
		HUDBarScript bar = Below<HUDBarScript>(hud)[0];
		Assert.Equal(0.95f, bar.valueHUD, 3);
		Assert.Equal(0.95f, bar.filler.transform.localScale.x, 3);
		Play.NoErrors();
	}

	[Fact]
	public void FramesInPlay()
	{
		Game game = Stages.With(false, "frameEquipped", "2", "frameData", "aabaaaaa");
		game.Enter("Sector 1-1");
		game.Run("wait 3.5");
		GameObject frame = GameObject.Find("Coreship(Clone)/Frame2(Clone)");
		Assert.NotNull(frame);
		Assert.NotNull(GameObject.Find("Player 1(Clone)/FrameHUD2(Clone)"));
		// While the frame is mounted, the hull reads invulnerable and the coreship's Engine
		// Exhaust is absent; both come back once the frame is lost near the end.
		Assert.True(Hull().Invulnerability);
		Assert.False(GameObject.Find("Coreship(Clone)/Engine Exhaust"));
		GameObject[] pods = frame.GetComponent<BFrameScript>().module;
		Assert.Equal(new Vector3(-2f, 0f, 0f), pods[0].transform.localPosition);
		Assert.Equal(8, pods[1].layer);

		// A bar that leaves its flash range stops flashing at its own colour.
		SpriteCustomBarScript gauge = GameObject.Find("FrameHUD2(Clone)/Gauge").GetComponent<SpriteCustomBarScript>();
		SpriteRenderer gaugeImage = gauge.imageObject.GetComponent<SpriteRenderer>();
		Color gaugeColor = gaugeImage.color;
		gauge.requireFlashing = true;
		gauge.flashMax = 0.25f;
		gauge.flashTime = 0.3f;
		// 0.2 lies under flashMax 0.25, so the gauge flashes; 0.8 lies above it, and by then the
		// colour must be back to the one read before.
		gauge.UpdateValue(0.2f);
		game.Run("wait 0.1");
		Assert.NotEqual(gaugeColor, gaugeImage.color);
		gauge.UpdateValue(0.8f);
		game.Run("wait 0.1");
		Assert.Equal(gaugeColor, gaugeImage.color);

		// With the frame on, firing goes through the frame's gun while the coreship's own gun
		// stays idle.
		game.Run("axis Fire1 1", "wait 0.5");
		Assert.True(GameObject.Find("Frame2(Clone)/Player Gun 1B(Clone)").GetComponent<GunScript>().triggerFire);
		Assert.False(GameObject.Find("Coreship(Clone)/Player Gun 1A(Clone)").GetComponent<GunScript>().triggerFire);

		pods[0].GetComponent<DamageControlSystemScript>().ApplyDamage(5, "Bullet");
		// Half the bar after 5 damage means the pod holds 10 hit points. The second 5 empties it,
		// yet the frame is expected to stay while the other pod is left.
		Assert.Equal(0.5f, GameObject.Find("FrameHUD2(Clone)/Pod Bar 0").GetComponent<HUDCustomBarScript>().valueHUD, 3);
		pods[0].GetComponent<DamageControlSystemScript>().ApplyDamage(5, "Bullet");
		game.Run("wait 0.2");
		Assert.NotNull(GameObject.Find("Coreship(Clone)/Frame2(Clone)"));
		// The last pod rams a stronger ship: each takes the other's hit points from before the hit.
		DamageControlSystemScript rammed = Stages.Launch("Gunship", "", 0f).GetComponent<DamageControlSystemScript>();
		rammed.hitPoints = 30;
		rammed.Invulnerability = false;
		// The gunship is placed 1 unit right of and 0.5 below the remaining pod, so the two
		// overlap in the next physics step.
		rammed.transform.position = pods[1].transform.position + new Vector3(1f, -0.5f, 0f);
		game.Run("axis Fire1 0", "wait 0.2");
		// The remaining pod has 10 hit points, so the gunship drops from 30 to 20. The pod takes
		// 30, which removes it together with the frame and the frame HUD.
		Assert.Equal(20, rammed.hitPoints);
		Assert.Null(GameObject.Find("Frame2(Clone)"));
		Assert.Null(GameObject.Find("FrameHUD2(Clone)"));
		Assert.False(Hull().Invulnerability);
		Assert.NotNull(GameObject.Find("Coreship(Clone)/Engine Exhaust"));
		// With the frame gone, fire goes back to the coreship's own gun.
		game.Run("axis Fire1 1", "wait 0.1");
		Assert.True(GameObject.Find("Coreship(Clone)/Player Gun 1A(Clone)").GetComponent<GunScript>().triggerFire);
		Play.NoErrors();
	}

	[Fact]
	public void CombatAndRewards()
	{
		Game game = Play.Start(true);
		game.Run("wait 0.5", "axis Fire1 1");
		GameObject scout = Stages.Launch("Scout", "MoveForward 6", 6f);
		game.Run("wait 0.5");
		// Half a second after launch the scout is still invulnerable and counts as one live enemy.
		Assert.True(scout.GetComponent<DamageControlSystemScript>().Invulnerability);
		Assert.Equal(1, game.Controller().counterEnemy);
		// Polls in steps of 0.1 s, up to 30 steps, and stops as soon as the scout is gone. The ==
		// checks go through Object's equality operator, which in Unity makes a destroyed object
		// equal null.
		for (int i = 0; i < 30 && scout != null; i++) game.Run("wait 0.1");
		Assert.True(scout == null);
		// Killing the scout pays 20 credits and brings the enemy count back to 0; its wreck parts
		// are expected on layer 19.
		Assert.Equal(20, game.Controller().gameCredits);
		Assert.Equal(0, game.Controller().counterEnemy);
		Assert.NotEmpty(Named("Explosion Small(Clone)"));
		RandomMotionScript[] parts = Object.FindObjectsOfType<RandomMotionScript>();
		Assert.NotEmpty(parts);
		Assert.All(parts, part => Assert.Equal(19, part.gameObject.layer));
		Assert.NotEmpty(Named("Eff_Exhaust Trail (Light Smoke)(Clone)"));
		Assert.All(Object.FindObjectsOfType<ProjectilePropertiesScript>(), shot => Assert.True(shot.transform.position.y < 37f));

		// The dropped hull repair drifts down to the ship and refills its hull.
		Assert.Single(Named("PowerUp Hull Repair(Clone)"));
		// 8 damage drops the hull from 20 to 12. Within 8 s the repair reaches the ship, is used
		// up and restores the full 20.
		Hull().ApplyDamage(8, "Bullet");
		game.Run("wait 8");
		Assert.Empty(Named("PowerUp Hull Repair(Clone)"));
		Assert.Equal(20, Hull().hitPoints);
		Assert.Equal(1f, GameObject.Find("CoreshipHUD(Clone)/Hull Bar").GetComponent<HUDBarScript>().valueHUD);
		Assert.Equal(0, game.Controller().counterEnemy);

		// A ship that rams the player pushes it aside; both take the other's hit points.
		game.Run("axis Fire1 0", "wait 1");
		GameObject fighter = Stages.Launch("Fighter", "Kamikaze 1", 4f);
		game.Run("wait 4");
		Assert.True(fighter == null);
		Assert.NotEqual(new Vector3(0f, -15f, 0f), Stages.Ship().transform.position);
		// The hull goes from 20 to 19, so the fighter had 1 hit point before the hit. Its loss
		// adds 10 credits, taking them from 20 to 30.
		Assert.Equal(19, Hull().hitPoints);
		Assert.Equal(30, game.Controller().gameCredits);
		Play.NoErrors();
	}

	[Fact]
	public void EnemyWeapons()
	{
		Game game = Stages.With(true, "hpLevel", "10", "weaponMainLevel", "8");
		game.Run("wait 0.5");
		GameObject turretShip = Stages.Launch("Turret Ship", "MoveForward 3", 30f);
		GameObject crab = Stages.Launch("Crab", "MoveForward 1", 30f);
		GameObject blueship2 = Stages.Launch("Blueship2", "MoveForward 9", 30f);
		GameObject blueship3 = Stages.Launch("Blueship3", "MoveForward 11", 30f);
		GameObject beamship = Stages.Launch("Beamship", "MoveForward 6", 30f);
		game.Run("wait 0.5");
		// The turret ship's weapons AI starts switched off and is on by 7.5 s. The beamship's
		// single beam exists at 0.5 s, by which time something has already cut the hull below 110.
		Assert.False(turretShip.GetComponent<WeaponsAIScript>().enabled);
		Assert.Single(Named("Enemy Beam(Clone)"));
		Assert.True(Hull().hitPoints < 110);
		// Blueship3 starts with two homing missiles below it. After 7 s, neither it nor Blueship2
		// has any missile left under it.
		Assert.Equal(2, Below<HomingMissileScript>(blueship3).Length);

		game.Run("wait 7");
		Assert.True(turretShip.GetComponent<WeaponsAIScript>().enabled);
		Assert.Contains(Object.FindObjectsOfType<ProjectilePropertiesScript>(), shot => shot.gameObject.layer == 15);
		Transform turret = Below<TurretWeaponSystemScript>(turretShip)[0].transform;
		Vector3 aim = Stages.Ship().transform.position - turret.position;
		// Atan2(-x, y) gives the angle from straight up, with counterclockwise positive. The test
		// expects it to be negative, and adding 360 moves it into the 0 to 360 range that
		// eulerAngles reports. For example, an aim of (1, -1) gives -135, so 225 is expected.
		Assert.Equal(Mathf.Atan2(-aim.x, aim.y) * Mathf.Rad2Deg + 360f, turret.eulerAngles.z, 0);
		Assert.Empty(Below<HomingMissileScript>(blueship2));
		Assert.Empty(Below<HomingMissileScript>(blueship3));

		// The player's charged plasma beam burns the beamship overhead.
		int hull = Hull().hitPoints, beamshipHull = beamship.GetComponent<DamageControlSystemScript>().hitPoints;
		// Holding fire for 0.7 s charges the beam, which is released after that. The beamship may
		// already be destroyed, so either null or fewer hit points passes.
		game.Run("axis Fire1 1", "wait 0.7", "axis Fire1 0", "wait 0.5");
		Assert.NotNull(GameObject.Find("Player Gun 2C(Clone)/Player Beam(Clone)"));
		Assert.True(beamship == null || beamship.GetComponent<DamageControlSystemScript>().hitPoints < beamshipHull);
		game.Run("wait 3");
		// Three seconds later, the enemy weapons must have cut the hull below its reading from
		// before the beam.
		Assert.True(Hull().hitPoints < hull);
		Assert.Equal(new Vector3(-1.4f, 1f, 0f), GameObject.Find("Crab(Clone)/Claw L").transform.localPosition);
		Assert.True(crab.GetComponent<WeaponsAIScript>().enabled);
		Assert.Equal("Top Weapon Mount Revealed", Below<TurretWeaponSystemScript>(crab)[0].turretImage.GetComponent<SpriteRenderer>().sortingLayerName);
		Play.NoErrors();
	}

	[Fact]
	public void SceneryAndEffects()
	{
		Game game = Play.Start();
		game.Enter("Sector 1-1");
		Assert.False(GameObject.Find("Screen Transition"));
		game.Run("wait 2");
		Assert.Equal("Messages", GameObject.Find("Message Centre (Mesh)(Clone)").GetComponent<MeshRenderer>().sortingLayerName);
		starScript[] stars = Object.FindObjectsOfType<starScript>();
		Assert.True(stars.Length > 10);
		// Only the first star is tracked: it must move down, and the planet must switch to another
		// sprite within 0.3 s.
		float y = stars[0].transform.position.y;
		SpriteRenderer planet = GameObject.Find("Star Field (World 1)(Clone)/Planet").GetComponent<SpriteRenderer>();
		Sprite frame = planet.sprite;
		game.Run("wait 0.3");
		Assert.True(stars[0].transform.position.y < y);
		Assert.NotEqual(frame, planet.sprite);

		GameObject explosion = Object.Instantiate(Resources.Load<GameObject>("Explosions/Explosion Small"), Vector3.zero, Quaternion.identity);
		game.Run("wait 0.1");
		Assert.Equal("Explosions", explosion.GetComponent<SpriteRenderer>().sortingLayerName);
		Assert.Equal("Explosions/Explosion Small", explosion.GetComponent<AudioSource>().lastOneShot.name);
		// The explosion must remove itself between 0.1 and 0.6 s after it was placed.
		game.Run("wait 0.5");
		Assert.True(explosion == null);
		game.Run("wait 30");
		// The bound checks that over 30 s the stars neither die out nor pile up.
		Assert.InRange(Object.FindObjectsOfType<starScript>().Length, 11, 80);

		// A fade set on another object reads and fades that object's image.
		GameObject panel = new GameObject("Panel");
		panel.AddComponent<UnityEngine.UI.Image>();
		GameObject fader = new GameObject("Fader");
		// The fader is inactive while its component is added and pointed at the panel, and it is
		// activated only after targetObject is set.
		fader.SetActive(false);
		ColorChangeScript fade = fader.AddComponent<ColorChangeScript>();
		fade.imageType = ColorChangeScript.ImageType.Unity;
		fade.targetObject = panel;
		fader.SetActive(true);
		fade.Transition(Color.white, Color.clear, true, false, 0.5f);
		// The 0.5 s fade is checked at 0.7 s: the panel's image must read clear and the panel
		// itself must end inactive.
		game.Run("wait 0.7");
		Assert.False(panel.activeSelf);
		Assert.Equal(Color.clear, panel.GetComponent<UnityEngine.UI.Image>().color);
		Play.NoErrors();
	}

	[Fact]
	public void DamageAndDeathThresholds()
	{
		Game game = Play.Start(true);
		game.Run("wait 0.5");
		DamageControlSystemScript hull = Hull();
		hull.ApplyDamage(15, "Bullet");
		// From 20 hit points, 15 damage leaves 5, that is 0.25. The low-hit-point flash is
		// expected off at 0.25 and on at 4 (0.2), so its threshold lies below 0.25 and at or above
		// 0.2.
		Assert.Equal(0.25f, hull.hitPointsPercentage);
		Assert.False(LeanTween.isTweening(hull.flashLowHPObject));
		hull.ApplyDamage(1, "Bullet");
		Assert.True(LeanTween.isTweening(hull.flashLowHPObject));
		hull.Invulnerability = true;
		// While invulnerable, the hull takes none of the 10 damage and stays at 4.
		hull.ApplyDamage(10, "Bullet");
		Assert.Equal(4, hull.hitPoints);
		hull.Invulnerability = false;
		// Hits on a module go to the hull.
		GameObject.Find("Coreship(Clone)/Wing L").GetComponent<DamageControlSystemScript>().ApplyDamage(3, "Bullet");
		Assert.Equal(1, hull.hitPoints);
		// At 1 hit point the ship survives. The last point kills it, marks the player as announced
		// dead and leaves a large explosion.
		game.Run("wait 0.2");
		Assert.NotNull(Stages.Ship());
		hull.ApplyDamage(1, "Bullet");
		game.Run("wait 0.2");
		Assert.Null(Stages.Ship());
		Assert.True(GameObject.Find("Player 1(Clone)").GetComponent<PlayerControllerScript>().announcePlayerDead);
		Assert.NotEmpty(Named("Explosion Large(Clone)"));
		Play.NoErrors();
	}

	[Fact]
	public void AShipDiesOnceAndScattersEveryPart()
	{
		Game game = Play.Start(true);
		game.Run("wait 0.5");
		GameObject scout = Stages.Launch("Scout", "", 0f);
		game.Run("wait 0.1");
		DamageControlSystemScript damage = scout.GetComponent<DamageControlSystemScript>();
		damage.Invulnerability = false;
		// The children are collected before the kill because afterwards they are no longer under
		// the scout.
		Transform[] parts = scout.transform.Cast<Transform>().ToArray();
		Assert.True(parts.Length > 2);
		// Two hits land without a frame between them. The repair drop, the explosion and the 20
		// credits must each come exactly once.
		damage.ApplyDamage(2, "Bullet");
		damage.ApplyDamage(2, "Bullet");
		game.Run("wait 0.1");
		Assert.True(scout == null);
		Assert.Single(Named("PowerUp Hull Repair(Clone)"));
		Assert.Single(Named("Explosion Small(Clone)"));
		Assert.Equal(20, game.Controller().gameCredits);
		Assert.Equal(0, game.Controller().counterEnemy);
		// Every former child must still exist after the death, with no parent and with a
		// RandomMotionScript.
		Assert.All(parts, part => Assert.True(part != null && part.parent == null && part.GetComponent<RandomMotionScript>() != null));
		Play.NoErrors();
	}

	[Fact]
	public void TurretsLockAndFireAtAnyTurningRate()
	{
		Game game = Play.Start(true);
		game.Run("wait 0.5");
		// Both ships are placed at y 10, one on each side of x 0, so their turrets have to turn to
		// reach the player.
		GameObject blueship = Stages.Launch("Blueship2", "", 0f), turretShip = Stages.Launch("Turret Ship", "", 0f);
		blueship.transform.position = new Vector3(6f, 10f, 0f);
		turretShip.transform.position = new Vector3(-6f, 10f, 0f);
		game.Run("wait 0.1");
		// A large turning rate is set after the first frame; the test expects the turrets still to
		// lock on and fire.
		foreach (EnemyTurretWeaponSystemScript turret in Below<EnemyTurretWeaponSystemScript>(blueship)) turret.turningRate = 600f;
		foreach (TurretWeaponSystemScript turret in Below<TurretWeaponSystemScript>(turretShip)) turret.turningRate = 600f;
		turretShip.GetComponent<WeaponsAIScript>().enabled = true;
		game.Run("wait 2");
		// Blueship2's shots are expected under the ship, while Turret Ship's layer-15 shots must
		// be loose in the scene with no parent.
		Assert.NotEmpty(Below<ProjectilePropertiesScript>(blueship));
		Assert.Contains(Object.FindObjectsOfType<ProjectilePropertiesScript>(), shot => shot.gameObject.layer == 15 && shot.transform.parent == null);
		Play.NoErrors();
	}

	[Fact]
	public void MissilesFireFromTheLastSlotDown()
	{
		Game game = Play.Start(true);
		game.Run("wait 0.5");
		WeaponSystemScript weapons = Stages.Launch("Missile Boat", "", 0f).GetComponent<WeaponSystemScript>();
		game.Run("wait 0.1");
		Assert.Equal(3, weapons.ReturnMissileCount());
		for (int slot = 2; slot >= 0; slot--) {
			// Firing takes the highest filled slot first: 2, then 1, then 0. Only the slot just
			// fired may read ignition, slots fired earlier included, and 0.1 s later that missile
			// must have no parent.
			weapons.TriggerMissileFire();
			Assert.Equal(slot, weapons.ReturnMissileCount());
			for (int i = 0; i < 3; i++) Assert.Equal(i == slot, weapons.missileMounted[i].GetComponent<HomingMissileScript>().ignition);
			game.Run("wait 0.1");
			Assert.Null(weapons.missileMounted[slot].transform.parent);
		}
		// A trigger with no missile left must keep the count at 0.
		weapons.TriggerMissileFire();
		Assert.Equal(0, weapons.ReturnMissileCount());

		// An empty name before a filled one: the one mounted missile still fires.
		weapons = Stages.Launch("Missile Boat", "", 0f).GetComponent<WeaponSystemScript>();
		// The names are replaced before the boat runs its first frame, and the count of 1 shows
		// mounting used the new list. The one missile is expected in missileMounted[0], even
		// though its name sits at index 1.
		weapons.missileName = new[] { "", "Weapons/Enemy Homing Missile 1", "" };
		game.Run("wait 0.1");
		Assert.Equal(1, weapons.ReturnMissileCount());
		weapons.TriggerMissileFire();
		Assert.True(weapons.missileMounted[0].GetComponent<HomingMissileScript>().ignition);
		Play.NoErrors();
	}

	[Fact]
	public void ChargeGunFiresOnReleaseOnlyWhenCharged()
	{
		Game game = Stages.With(true, "weaponMainLevel", "6");
		// Holding fire for 0.3 s shows the charge effect, but releasing then clears it and fires
		// nothing. After 0.7 s of holding, nothing fires until the release, which gives exactly
		// one plasma shot.
		game.Run("wait 0.5", "axis Fire1 1", "wait 0.3");
		Assert.Single(Named("Plasma Charge(Clone)"));
		game.Run("axis Fire1 0", "wait 0.1");
		Assert.Empty(Named("Plasma Charge(Clone)"));
		Assert.Empty(Named("Player Plasma 1(Clone)"));
		game.Run("axis Fire1 1", "wait 0.7");
		Assert.Empty(Named("Player Plasma 1(Clone)"));
		game.Run("axis Fire1 0", "wait 0.1");
		Assert.Single(Named("Player Plasma 1(Clone)"));
		Play.NoErrors();
	}
}
