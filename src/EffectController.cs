/*
 * Global access point, set in Awake, for spawning turret muzzle effects: each gun method takes a
 * copy of its muzzle prefab from the pool named GeneratedPool, at the turret's pose with the
 * turret passed as parent.
 */
using UnityEngine;
using Forge3D;

public class EffectController : MonoBehaviour
{
    public static EffectController instance;

    public Transform plasmagunMuzzle;
    public Transform mortargunMuzzle;

    public EffectController()
    {
    }

    protected void Awake()
    {
        instance = this;
    }

    private void Start()
    {
    }

    public void MuzzleEffect()
    {
    }

    public void PlasmaGunEffect(Transform Turret)
    {
        F3DPoolManager.Pools["GeneratedPool"].Spawn(plasmagunMuzzle, Turret.position, Turret.rotation, Turret);
    }

    public void MortarGunEffect(Transform Turret)
    {
        F3DPoolManager.Pools["GeneratedPool"].Spawn(mortargunMuzzle, Turret.position, Turret.rotation, Turret);
    }
}
