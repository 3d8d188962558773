using UnityEngine;

public class setProgressBar : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable(){
		// Brings back the cached health fraction whenever the bar is re-enabled, since the slider
		// was not updated while it was inactive.
		GetComponent<UISlider>().value = GetComponentInParent<cacheSliderValue>().sliderValue;
	}
}
