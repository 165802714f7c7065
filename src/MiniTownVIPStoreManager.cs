using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Holds the VIP store state: level requirements per gear slot and the item index currently
/// selected in each slot.
/// </summary>
public class MiniTownVIPStoreManager : MonoBehaviour {
	public GameObject playerPet;
	public GameObject petDummy;
	private GameObject curVIPHat;
	private GameObject curVIPGlasses;
	private GameObject curVIPWings;
	private GameObject curVIPTrail;
	private GameObject curVIPCollar;
	
	public Transform petDummyPos;
	private Transform petDummyHead;
		
	/// <summary>
	/// Each array is indexed by item number in its slot; ObscuredInt keeps these values obscured in
	/// memory.
	/// </summary>
	public ObscuredInt[] vipHatLevelReq;
	public ObscuredInt[] vipGlassesLevelReq;
	public ObscuredInt[] vipWingsLevelReq;
	public ObscuredInt[] vipTrailLevelReq;
	public ObscuredInt[] vipCollarLevelReq;
	public ObscuredInt[] vipClothLevelReq;
	public ObscuredInt[] vipSocksLevelReq;
	
	public int curVIPHatNum;
	public int curVIPGlassesNum;
	public int curVIPWingsNum;
	public int curVIPTrailNum;
	public int curVIPCollarNum;
	public int curVIPClothNum;
	public int curVIPSocksNum;
	
	public int vipStoreSection;
}
