/*
 * Holds a setTower script reference and a sphere object.
 */
using UnityEngine;

public class modifyTower : MonoBehaviour
{
	public setTower skriptSetTower;
	public GameObject sphere;
}
