using UnityEngine;

public class FillAmountLower : MonoBehaviour
{
	/// <summary>
	/// Cooldown sprite of one spell: full when the spell is armed, empty when it can be armed again.
	/// </summary>
	public guiScript guiSkript;
	public int spellIndex;
	public float cooldown = 10f;
	[HideInInspector]
	public bool refill;
	UISprite sprite;

	void Awake(){
		sprite = GetComponent<UISprite>();
	}

	public void toOne(){
		sprite.fillAmount = 1f;
	}

	void Update(){
		if (!refill)
			return;
		sprite.fillAmount -= Time.deltaTime / cooldown;
		if (sprite.fillAmount <= 0f) {
			sprite.fillAmount = 0f;
			refill = false;
			guiSkript.canCastSpellsArray[spellIndex] = true;
		}
	}
}
