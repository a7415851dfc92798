using UnityEngine;

/// <summary>
/// Enemy health: the same startinghealth, currenthealth and TakeDamage as basehealth.
/// </summary>
public class health : basehealth {

    public int flamedamage;

    /// <summary>
    /// Deals flamedamage on every call, like playerhealth: a flamethrower's particles hit this enemy.
    /// </summary>
    public void OnParticleCollision(GameObject parts) {
        TakeDamage(flamedamage);
    }
}
