public class MathFunc : UnityEngine.MonoBehaviour
{
	public static float Rounding(float value, int digits)
	{
        float mult = UnityEngine.Mathf.Pow(10.0f, digits);
        // Example: Rounding(3.14159, 2) scales to 314.159, rounds to 314, returns 3.14.
        return UnityEngine.Mathf.Round(value * mult) / mult;
	}
}
