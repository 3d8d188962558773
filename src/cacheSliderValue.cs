using UnityEngine;

public class cacheSliderValue : MonoBehaviour
{
	/// <summary>
	/// Health fraction kept for the bar while it is hidden; full at the start.
	/// </summary>
	public float sliderValue = 1f;
}
