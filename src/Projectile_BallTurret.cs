/*
 * Holds the damage of a ball-turret shot, which the host's hit command sets.
 */
using UnityEngine;

public class Projectile_BallTurret : MonoBehaviour
{
	public int damage = 10;
}
