using UnityEngine;

public class setTower : MonoBehaviour
{
	/// <summary>
	/// 16 tower kinds in 3 levels: kind k stands at 3k, 3k+1 and 3k+2, with its prices beside.
	/// </summary>
	public GameObject[] towers = new GameObject[48];
	public int[] prices = new int[48];
	[HideInInspector]
	public GameObject activeTower;
	[HideInInspector]
	public int activeIndex;

	public void activateTower(int i){
		towers[i].SetActive(true);
		activeTower = towers[i];
		activeIndex = i;
	}

	public void deactivateTower(){
		if (activeTower != null)
			activeTower.SetActive(false);
		activeTower = null;
	}

	public void upgradeTower(int i){
		activateTower(i);
	}

	public bool canBeUpgraded(){
		return activeTower != null && activeIndex % 3 < 2;
	}

	public int getPrice(int i){
		return prices[i];
	}

	public int getPriceToSell(){
		return prices[activeIndex];
	}
}
