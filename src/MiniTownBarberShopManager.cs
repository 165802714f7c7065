using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds barber prices set in the inspector; curSkinNum is hidden from the inspector and set at
/// runtime.
/// </summary>
public class MiniTownBarberShopManager : MonoBehaviour
{
    public ObscuredInt barberSection;

    public ObscuredInt changeNamePrice;

    /// <summary>
    /// One price per cat skin and one per dog skin, indexed by skin number.
    /// </summary>
    public ObscuredInt[] catSkinPrice;

    public ObscuredInt[] dogSkinPrice;

    [HideInInspector]
    public ObscuredInt curSkinNum;

    // Use this for initialization
    void Start ()
    {

    }

    // Update is called once per frame
    void Update ()
    {

    }
}
