/*
 * Reads the saved effects level at startup and switches the antialiasing and bloom image effects
 * off for level 0 or on for level 1.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class SetEffectsScript : MonoBehaviour
{
    private int effectsLevel;

    public Antialiasing antiAliasing;
    public BloomOptimized bloomOptimized;

	// Use this for initialization
	void Start ()
    {
        effectsLevel = ObscuredPrefs.GetInt("EffectsLevel");

        // Components assigned in the Inspector are kept, and only empty fields fall back to
        // components on this same object.
        if (antiAliasing == null)
            antiAliasing = gameObject.GetComponent<UnityStandardAssets.ImageEffects.Antialiasing>();
        if (bloomOptimized == null)
            bloomOptimized = gameObject.GetComponent<UnityStandardAssets.ImageEffects.BloomOptimized>();

        // For any other saved level SetEffects is never called, so both effects keep whatever
        // enabled state they already had.
        if (effectsLevel == 0)
            SetEffects(0);
        else if (effectsLevel == 1)
            SetEffects(1);
	}
	
    /// <summary>
    /// 0 turns both effects off, 1 turns both on, and any other value also turns both off.
    /// </summary>
    void SetEffects(int effects)
    {
        // Off
        if (effects == 0)
        {
            antiAliasing.enabled = false;
            bloomOptimized.enabled = false;
        }
        // On
        else if (effects == 1)
        {
            antiAliasing.enabled = true;
            bloomOptimized.enabled = true;
        }
        else
        {
            antiAliasing.enabled = false;
            bloomOptimized.enabled = false;
        }
    }
}
