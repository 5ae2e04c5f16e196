// Stand-in for the rocket turret script of the rocket/weapon plug-in used by WeaponScript: aims at its target and fires.
using UnityEngine;

public class RWSP_RocketTurret : MonoBehaviour
{
    public Transform Target;
    public bool AimingAtTarget;
    public float damage;

    // Turns the turret to its target (when aiming) and fires; this stand-in has no rocket prefab to launch.
    public void FireRocketTurret()
    {
        if (AimingAtTarget && Target != null)
        {
            transform.LookAt(Target.position);
        }
        Debug.Log("[RWSP_RocketTurret] FireRocketTurret damage " + damage + (Target != null ? " at " + Target.name : ""));
    }
}
