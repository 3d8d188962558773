using UnityEngine;

public class particleProjectile : MonoBehaviour
{
	/// <summary>
	/// Target minion multiplies this by its armor modifier for the hit type.
	/// </summary>
	public int damage = 10; //This is generally damage of the projectile
	public attackTypes attackType;
	public enum attackTypes {classic, elemental, poison, magic};
}
