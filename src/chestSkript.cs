/*
 * Pays its bonus and plays the money sound once per activateChest call, then hides itself.
 */
using UnityEngine;

public class chestSkript : MonoBehaviour
{
	public int bonus;
	public guiScript guiSkript;
	bool ready;

	//guiScript switches the chest on first
	public void activateChest(){
		ready = true;
	}

	public void openChest(){
		if (!ready)
			return;
		ready = false;
		guiSkript.pridatPenize(bonus);
		guiSkript.PlayMoneySound();
		gameObject.SetActive(false);
	}
}
