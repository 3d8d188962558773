using UnityEngine;

public class gold : MonoBehaviour
{
	[HideInInspector]
	public int money;

	void Start(){
		Invoke("pay", 0.5f);
	}

	void pay(){
		// a prefab, so the level's gui is found through the wave object
		guiScript gui = GameObject.FindGameObjectWithTag("Packs").GetComponent<wave>().guiSkript;
		gui.pridatPenize(money);
		gui.PlayMoneySound();
		Destroy(gameObject);
	}
}
