// A plain stand-in for the NGUI widgets the game's scripts use (the UI toolkit's own code is not here):
// only the members they call, holding their values for the example host to show.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
}

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public float fillAmount;
}

public class UIButton : MonoBehaviour
{
	public string normalSprite;
}

public class UISlider : MonoBehaviour
{
	public float value = 1f;
	public float alpha = 1f;
}

// NGUI's HUD text: mText is the HUD element above an enemy that holds its health bar.
public class ColliderDisplayText : MonoBehaviour
{
	public UILabel mText;
}
