/*
 * Each frame, spawns from the pool GeneratedPool a muzzle flash and a slightly randomly rotated
 * projectile for two weapons, and a beam for two more, all at their turret transforms. Awake
 * stores a static instance through which other code can call the two impact methods, which spawn
 * an effect at a world position.
 */
using UnityEngine;

public class TestCharacter : MonoBehaviour
{
	[Header("Laser impulse")]
	public Transform laserImpulseProjectile;
	public Transform laserImpulseMuzzle;
	public Transform laserImpulseImpact;
	public float laserImpulseOffset;

	[Header("Seeker")]
	public Transform seekerProjectile;
	public Transform seekerMuzzle;
	public Transform seekerImpact;
	public float seekerOffset;

	[Header("Plasma beam heavy")]
	public Transform plasmaBeamHeavy;
	public float plasmaBeamHeavyOffset;

	[Header("Lightning gun")]
	public Transform lightningGunBeam;
	public float lightingGunBeamOffset;


	public Transform LaserImpulseTurret;
	public Transform SeekerTurret;
	public Transform plasmaBeamHeavyTurret;
	public Transform lightningGunBeamTurret;

	public static TestCharacter instance;
	int timerID = -1;

	protected void Awake()
	{
		instance = this;
	}

	void Start()
	{

	}

	protected void Update()
	{
		// With no cooldown, every weapon spawns once per frame, so the spawn rate follows the
		// frame rate.
		Fire();
	}

	void Fire()
	{
		Seeker();
		LaserImpulse();
		PlasmaBeamHeavy();
		LightningGun();

	}

	void LaserImpulse()
	{
		// onUnitSphere has length 1, so each Euler angle is at most 1 degree; for example,
		// (0.6,0,0.8) tilts the projectile 0.6° about x and 0.8° about z.
		Quaternion randomRotation = Quaternion.Euler(Random.onUnitSphere * 1.0f);

		// The muzzle effect gets the turret as Spawn's last argument while the projectile gets
		// null, so only the projectile is spawned detached from the turret.
		Forge3D.F3DPoolManager.Pools["GeneratedPool"].Spawn(laserImpulseMuzzle, LaserImpulseTurret.position, LaserImpulseTurret.rotation, LaserImpulseTurret);
		GameObject projectilePooler = Forge3D.F3DPoolManager.Pools["GeneratedPool"].Spawn(laserImpulseProjectile, LaserImpulseTurret.position, randomRotation * LaserImpulseTurret.rotation, null).gameObject;
		var projectile = projectilePooler.GetComponent<Forge3D.F3DProjectile>();
		// Skips SetOffset when the spawned prefab has no F3DProjectile.
		if (projectile)
		{

			projectile.SetOffset(laserImpulseOffset);
		}

	}

	public void LaserImpulseImpact(Vector3 pos)
	{
		// The impact effect is spawned unrotated at pos with no turret passed, so it stays where
		// the hit landed.
		Forge3D.F3DPoolManager.Pools["GeneratedPool"].Spawn(laserImpulseImpact, pos, Quaternion.identity, null);
	}

	void Seeker()
	{
		Quaternion randomRotation = Quaternion.Euler(Random.onUnitSphere * 1.0f);

		Forge3D.F3DPoolManager.Pools["GeneratedPool"].Spawn(seekerMuzzle, SeekerTurret.position, SeekerTurret.rotation, SeekerTurret);
		GameObject projectilePooler = Forge3D.F3DPoolManager.Pools["GeneratedPool"].Spawn(seekerProjectile, SeekerTurret.position, randomRotation * SeekerTurret.rotation, null).gameObject;
		var projectile = projectilePooler.GetComponent<Forge3D.F3DProjectile>();
		if (projectile)
		{

			projectile.SetOffset(seekerOffset);
		}

	}

	public void SeekerImpact(Vector3 pos)
	{
		Forge3D.F3DPoolManager.Pools["GeneratedPool"].Spawn(seekerImpact, pos, Quaternion.identity, null);
	}

	void PlasmaBeamHeavy()
	{
		Forge3D.F3DPoolManager.Pools["GeneratedPool"].Spawn(plasmaBeamHeavy, plasmaBeamHeavyTurret.position, plasmaBeamHeavyTurret.rotation, plasmaBeamHeavyTurret);
	}

	void LightningGun()
	{
		Forge3D.F3DPoolManager.Pools["GeneratedPool"].Spawn(lightningGunBeam, lightningGunBeamTurret.position, lightningGunBeamTurret.rotation, lightningGunBeamTurret);
	}
}
