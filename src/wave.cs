using UnityEngine;

public class wave : MonoBehaviour
{
	/// <summary>
	/// One pack per wave: a prefab holding that wave's enemies. Sits on the object tagged "Packs".
	/// </summary>
	public GameObject[] packs;
	public guiScript guiSkript;
	int currentCount;
	int totalCount;
	int lostCount;

	void Start(){
		// guiScript counts levels from 1 and sends the later waves itself
		sendNextWave(1);
	}

	public void sendNextWave(int level){
		GameObject pack = Instantiate(packs[level - 1], transform.position, Quaternion.Euler(0f, 0f, 0f)) as GameObject;
		totalCount = pack.GetComponentsInChildren<minion>().Length;
		currentCount = totalCount;
		lostCount = 0;
	}

	public void lowerTheCurrentCounter(bool endPath){
		currentCount--;
		if (endPath) {
			lostCount++;
			guiSkript.changeLifeLabel();
		}
		if (currentCount == 0) {
			guiSkript.showEndLevelWindow(totalCount, lostCount);
		}
	}
}
