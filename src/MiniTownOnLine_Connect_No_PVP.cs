/*
 * Connects to Photon once and joins or creates a room, in the same way as MiniTownOnLine_Connect
 * but with game mode 1. The different version string keeps these players in rooms apart from that
 * class's players. Update makes the only connect call, and PUN callbacks then drive a random join
 * with a 64-player room created as fallback. Failure and player-cap callbacks only raise flags on
 * MiniTownOnLine_UI, and leaving a room shows window 2 and loads the town scene.
 */
using System.Collections.Generic;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;

public class MiniTownOnLine_Connect_No_PVP : Photon.MonoBehaviour
{
    /// <summary>Used as PhotonNetwork.gameVersion.</summary>
    protected byte gameVersionFull;
    protected byte gameVersionAdd;
    protected byte gameMode;

    public MiniTownOnLine_UI mGUI;
    public bool AutoConnect = true;

    /// <summary>
    /// Set to false before connecting, so later frames never issue a second connect even if the
    /// connection fails.
    /// </summary>
    private bool ConnectInUpdate = true;

    public virtual void Start()
    {

        if (mGUI == null) {

            mGUI = GetComponent<MiniTownOnLine_UI>();

        }

        // Lobby joining is off, so connecting ends in OnConnectedToMaster rather than a lobby
        // join.
        PhotonNetwork.autoJoinLobby = false;

        gameVersionFull = 1;
        gameVersionAdd = 25;
        gameMode = 1;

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

            // Example: 1, 25 and 1 produce "1.25.1". Clients sending "1.25.0" from
            // MiniTownOnLine_Connect are not matched with these clients.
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
        // The async operation is stored on the UI component while window 2 is shown.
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

        // Failure to find a room leads to OnPhotonRandomJoinFailed, and success leads to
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

        // Passing null as the name lets the server generate one. This client becomes the room's
        // first player.
        PhotonNetwork.CreateRoom(null, tempOptions, null);
    }

    public virtual void OnFailedToConnectToPhoton(DisconnectCause cause)
    {

        // Sets only the UI flag. Since ConnectInUpdate is already false, no second attempt is
        // made.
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
