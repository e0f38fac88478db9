/*
 * Contract for anything that holds Health and can take damage.
 */
using UnityEngine;

public interface IDamageable
{

    float Health { get; set; }

    void Damage(float damage);
    
}
