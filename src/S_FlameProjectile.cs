/*
 * Adds no behaviour of its own to S_Projectile; it only provides a distinct type.
 */
using UnityEngine;

public class S_FlameProjectile : S_Projectile {

}
