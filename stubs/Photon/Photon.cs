// Stand-in for Photon PUN (the Photon cloud is a game's server and is not rebuilt): an in-process
// cloud with one local player. Connecting, joining or creating a room, the On… callbacks delivered
// by name to the scene's behaviours at the next frame, Instantiate from a registered prefab with a
// PhotonView that is mine, RPCs dispatched to [PunRPC] methods, the player list and scores,
// Disconnect leading to OnLeftRoom, LoadLevel. The host and tests play other players: one joins,
// gets a pet (a view that is theirs, not mine), sends RPCs, gets ours on their pet, and leaves
// with their objects.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView => GetComponent<PhotonView>();
	}
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others, MasterClient, AllBuffered, OthersBuffered, AllViaServer, AllBufferedViaServer }
public enum ClientState { Uninitialized, ConnectingToMasterserver, ConnectedToMaster, Joining, Joined, Disconnected }
public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting }
public enum DisconnectCause { ExceptionOnConnect, MaxCcuReached, DisconnectByServerTimeout }
public enum CloudRegionCode { eu, us, asia, none }

public class Region
{
	public CloudRegionCode Code;
	public override string ToString() => Code.ToString();
}

public class NetworkingPeer
{
	public List<Region> AvailableRegions { get; } = new List<Region> { new Region { Code = CloudRegionCode.eu } };
	public CloudRegionCode CloudRegion => CloudRegionCode.eu;
}

public class PhotonPlayer
{
	internal int score;
	public int ID { get; internal set; }
	public string NickName { get; set; }
	public bool IsLocal => this == PhotonNetwork.player;
	public override string ToString() => "#" + ID + " '" + NickName + "'";
}

public static class ScoreExtensions
{
	public static int GetScore(this PhotonPlayer player) => player.score;
	public static void SetScore(this PhotonPlayer player, int newScore) => player.score = newScore;
	public static void AddScore(this PhotonPlayer player, int scoreToAddToCurrent) => player.score += scoreToAddToCurrent;
}

public struct PhotonMessageInfo
{
	public PhotonPlayer sender { get; internal set; }
	public PhotonView photonView { get; internal set; }
}

public class PhotonStream
{
	public bool isWriting => false;
}

public class RoomOptions
{
	public byte MaxPlayers { get; set; }
}

public class TypedLobby { }

public class PhotonView : UnityEngine.MonoBehaviour
{
	public int viewID;
	public PhotonPlayer owner { get; internal set; }
	/// <summary>A scene view (no owner) belongs to the local client, the room's only master here.</summary>
	public bool isMine => owner == null || owner.IsLocal;

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		Dispatch(PhotonNetwork.player, methodName, parameters);
		if (!isMine) PhotonNetwork.OwnersClient?.Invoke(this, methodName, parameters);
	}

	/// <summary>Not PUN's: an RPC on this view as sent by another player, for tests and the host.</summary>
	public void RPCFrom(PhotonPlayer sender, string methodName, params object[] parameters) => Dispatch(sender, methodName, parameters);

	void Dispatch(PhotonPlayer sender, string methodName, object[] parameters)
	{
		parameters = parameters ?? new object[0];
		bool found = false;
		foreach (UnityEngine.MonoBehaviour b in gameObject.GetComponents<UnityEngine.MonoBehaviour>())
		{
			for (Type t = b.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
			{
				MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == methodName && x.GetCustomAttribute<PunRPC>() != null);
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				object[] args = parameters;
				if (ps.Length == parameters.Length + 1 && ps[ps.Length - 1].ParameterType == typeof(PhotonMessageInfo))
					args = parameters.Concat(new object[] { new PhotonMessageInfo { sender = sender, photonView = this } }).ToArray();
				m.Invoke(b, args);
				found = true;
				break;
			}
		}
		if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC]");
	}
}

public static class PhotonNetwork
{
	static int nextId = 1, nextView = 1001;
	static readonly List<PhotonPlayer> others = new List<PhotonPlayer>();
	static ClientState state = ClientState.Uninitialized;
	static RoomOptions room;

	public static PhotonPlayer player { get; private set; } = new PhotonPlayer { ID = nextId++ };
	public static bool autoJoinLobby { get; set; } = true;
	public static bool connected => state == ClientState.ConnectedToMaster || state == ClientState.Joined;
	public static ClientState connectionStateDetailed => state;
	public static ConnectionState connectionState => connected ? ConnectionState.Connected : ConnectionState.Disconnected;
	public static NetworkingPeer networkingPeer { get; } = new NetworkingPeer();
	public static string playerName { get => player.NickName; set => player.NickName = value; }
	public static PhotonPlayer[] playerList => room == null ? new PhotonPlayer[0] : new[] { player }.Concat(others).ToArray();

	/// <summary>Not PUN's: the other players' clients, played by the host. An RPC that we send on a
	/// view another player owns reaches its owner's client (view.owner) here as well.</summary>
	public static Action<PhotonView, string, object[]> OwnersClient;

	/// <summary>Not PUN's: the next connection fails (no internet) or finds the server full.</summary>
	public static bool unreachable, serverFull;

	public static bool ConnectUsingSettings(string gameVersion)
	{
		state = ClientState.ConnectingToMasterserver;
		Debug.Log("[photon] connecting, version " + gameVersion);
		Engine.Later(() =>
		{
			if (unreachable) { state = ClientState.Disconnected; Engine.Broadcast("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect); }
			else if (serverFull) { state = ClientState.Disconnected; Engine.Broadcast("OnPhotonMaxCccuReached"); }
			else { state = ClientState.ConnectedToMaster; Engine.Broadcast("OnConnectedToMaster"); }
		});
		return true;
	}

	public static bool JoinRandomRoom()
	{
		Engine.Later(() =>
		{
			if (room == null) Engine.Broadcast("OnPhotonRandomJoinFailed");
			else Join();
		});
		return true;
	}

	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		Engine.Later(() =>
		{
			room = roomOptions ?? new RoomOptions { MaxPlayers = 20 };
			Debug.Log("[photon] room created for " + room.MaxPlayers + " players");
			Engine.Broadcast("OnCreatedRoom");
			Join();
		});
		return true;
	}

	static void Join()
	{
		state = ClientState.Joined;
		Engine.Broadcast("OnJoinedRoom");
	}

	/// <summary>Not PUN's: the room's place count, or 0 outside a room.</summary>
	public static int roomMaxPlayers => room?.MaxPlayers ?? 0;

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group) => InstantiateFor(player, prefabName, position, rotation);

	/// <summary>Not PUN's: a pet that belongs to another player (a view that is not mine).</summary>
	public static GameObject InstantiateFor(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
	{
		var prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null) throw new ArgumentException("Failed to Instantiate prefab: " + prefabName);
		var go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
		PhotonView view = go.GetComponent<PhotonView>() ?? go.AddComponent<PhotonView>();
		view.owner = owner;
		view.viewID = nextView++;
		return go;
	}

	/// <summary>Not PUN's: another player joins the room.</summary>
	public static PhotonPlayer AddRemotePlayer(string name)
	{
		var p = new PhotonPlayer { ID = nextId++, NickName = name };
		others.Add(p);
		Engine.Broadcast("OnPhotonPlayerConnected", p);
		return p;
	}

	/// <summary>Not PUN's: another player leaves the room; the cloud removes their objects.</summary>
	public static void RemoveRemotePlayer(PhotonPlayer p)
	{
		others.Remove(p);
		foreach (GameObject go in Engine.objects.Where(o => o.GetComponent<PhotonView>()?.owner == p).ToArray()) UnityEngine.Object.Destroy(go);
		Engine.Broadcast("OnPhotonPlayerDisconnected", p);
	}

	public static void Disconnect()
	{
		Engine.Later(() =>
		{
			bool wasInRoom = state == ClientState.Joined;
			state = ClientState.Disconnected;
			room = null;
			others.Clear();
			if (wasInRoom) Engine.Broadcast("OnLeftRoom");
			Engine.Broadcast("OnDisconnectedFromPhoton");
		});
	}

	public static void LoadLevel(string levelName) => SceneManager.LoadSceneAsync(levelName);

	/// <summary>Not PUN's: a fresh cloud for the next test.</summary>
	public static void Reset()
	{
		state = ClientState.Uninitialized;
		room = null;
		others.Clear();
		unreachable = serverFull = false;
		player = new PhotonPlayer { ID = nextId++ };
	}
}
