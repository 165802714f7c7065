/*
 * Connects to Photon once and places the client in a shared room. Update sends a single connect
 * request. PUN then calls OnConnectedToMaster, which tries a random room, and a failed random join
 * creates a new room for up to 64 players. The connection-failure and player-cap callbacks only
 * set flags on the shared MiniTownOnLine_UI. Leaving a room shows window 2 while the town scene
 * loads.
 */
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class MiniTownOnLine_Connect : Photon.MonoBehaviour
{
    /// <summary>Used as PhotonNetwork.gameVersion.</summary>
    protected byte gameVersionFull;
    protected byte gameVersionAdd;
    protected byte gameMode;

    public MiniTownOnLine_UI mGUI;
    public bool AutoConnect = true;

    /// <summary>
    /// Cleared before the first connect call, so Update starts at most one connection per
    /// component, even if PUN later drops back to disconnected.
    /// </summary>
    private bool ConnectInUpdate = true;

    public virtual void Start()
    {

        if (mGUI == null) {

            mGUI = GetComponent<MiniTownOnLine_UI>();

        }

        // With lobby joining off, PUN reports the master connection through OnConnectedToMaster,
        // where matchmaking continues.
        PhotonNetwork.autoJoinLobby = false;

        gameVersionFull = 1;
        gameVersionAdd = 25;
        gameMode = 0;

    }

    public virtual void Update()
    {
        if (ConnectInUpdate && AutoConnect && !PhotonNetwork.connected)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Debug.Log("Update() was called by Unity. Scene is loaded. Let's connect to the Photon Master Server. Calling: PhotonNetwork.ConnectUsingSettings();");
            }

            ConnectInUpdate = false;

            // Example: 1, 25 and 0 give "1.25.0", while MiniTownOnLine_Connect_No_PVP sends
            // "1.25.1". PUN only matches clients that send the same string.
            PhotonNetwork.ConnectUsingSettings(gameVersionFull + "." + gameVersionAdd + "." + gameMode);
        }
    }

    public virtual void OnPhotonMaxCccuReached()
    {
        mGUI.ccuMax = true;
    }

    public virtual void OnLeftRoom()
    {
		mGUI.window[2].SetActive(true);
        // The load operation is kept on the UI component, which holds it while window 2 is up.
        mGUI.asyncLoading = SceneManager.LoadSceneAsync("02_MiniTown");
    }

    // below, we implement some callbacks of PUN
    // you can find PUN's callback methods in the class PunBehaviour or in enum PhotonNetworkingMessage

    public virtual void OnConnectedToMaster()
    {
        if (PhotonNetwork.networkingPeer.AvailableRegions != null)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {


                Debug.LogWarning("List of available regions counts " + PhotonNetwork.networkingPeer.AvailableRegions.Count + ". First: " + PhotonNetwork.networkingPeer.AvailableRegions[0] + " \t Current Region: " + PhotonNetwork.networkingPeer.CloudRegion);

            }
        }

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("OnConnectedToMaster() was called by PUN. Now this client is connected and could join a room. Calling: PhotonNetwork.JoinRandomRoom();");
        }

        // If no open room is found, PUN calls OnPhotonRandomJoinFailed below instead of
        // OnJoinedRoom.
        PhotonNetwork.JoinRandomRoom();
    }

    public virtual void OnPhotonRandomJoinFailed()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("OnPhotonRandomJoinFailed() was called by PUN. No random room available, so we create one. Calling: PhotonNetwork.CreateRoom(null, new RoomOptions() {maxPlayers = 4}, null);");
        }

        RoomOptions tempOptions = new RoomOptions();
        tempOptions.MaxPlayers = 64;

        // A null name lets the server pick a unique room name, and the creating client then
        // receives OnJoinedRoom.
        PhotonNetwork.CreateRoom(null, tempOptions, null);
    }

    public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        
		// No retry follows: ConnectInUpdate is already false, so Update will not connect again.
		mGUI.noInternet = true;
		
		if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.LogError("Cause: " + cause);
        }
    }

    public void OnJoinedRoom()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("OnJoinedRoom() called by PUN. Now this client is in a room. From here on, your game would be running. For reference, all callbacks are listed in enum: PhotonNetworkingMessage");
        }
    }

    public void OnJoinedLobby()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("OnJoinedLobby(). Use a GUI to show existing rooms available in PhotonNetwork.GetRoomList().");
        }
    }

}
