using UnityEngine;

public class ScreenRaycaster : MonoBehaviour
{
	/// <summary>
	/// Takes each tap on the level: casts the armed spell there, or selects a tower place, or opens a chest.
	/// </summary>
	public guiScript guiSkript;
	public GameObject[] spells;
	public GameObject[] towerPlaces;
	[HideInInspector]
	public bool canCastSpells;

	public void tap(GameObject hit, Vector3 point){
		if (canCastSpells) {
			Instantiate(spells[guiSkript.spellIndex], point, Quaternion.Euler(0f, 0f, 0f));
			canCastSpells = false;
			return;
		}
		if (hit.GetComponent<modifyTower>() != null) {
			if (guiSkript.ObjToChange != null)
				guiSkript.ObjToChange.GetComponent<modifyTower>().sphere.SetActive(false);
			hit.GetComponent<modifyTower>().sphere.SetActive(true);
			guiSkript.ObjToChange = hit;
			guiSkript.showButtons(System.Array.IndexOf(towerPlaces, hit));
		} else if (hit.GetComponent<chestSkript>() != null) {
			hit.GetComponent<chestSkript>().openChest();
		}
	}
}
