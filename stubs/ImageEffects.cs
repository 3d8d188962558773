// A plain stand-in for Unity's standard image effects (renderer parts, not rebuilt): behaviours that
// the level switches on and off by quality, with enabled only.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class ColorCorrectionCurves : MonoBehaviour { }
	public class Tonemapping : MonoBehaviour { }
	public class BloomOptimized : MonoBehaviour { }
}
