// Stand-in for Unity's standard-asset image effects (UnityStandardAssets.ImageEffects): camera
// components that are only switched on and off.
namespace UnityStandardAssets.ImageEffects
{
	public class Antialiasing : UnityEngine.Behaviour { }
	public class BloomOptimized : UnityEngine.Behaviour { }
}
