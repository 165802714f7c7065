// The other side of the online town: another player's client, played through the Photon
// stand-in's host API and the game's own RPCs, as that client would send them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class OtherPlayer
{
	static readonly Dictionary<string, string> races = new Dictionary<string, string>();
	static readonly Dictionary<PhotonPlayer, int> hp = new Dictionary<PhotonPlayer, int>();

	static OtherPlayer() => PhotonNetwork.OwnersClient += Received;

	/// <summary>The player joins; their client spawns their pet near the player's pet, sends its
	/// data (MultiplayerPet_Init.LoadPetData), their join notice (Announce_New_Player) and, in the
	/// battle town, their name tag every 3 s (UpdateHP_RPC_Thread), which shows their frags.</summary>
	public static GameObject Join(string name, string race)
	{
		PhotonPlayer p = PhotonNetwork.AddRemotePlayer(name);
		races[name] = race;
		hp[p] = 100;
		GameObject pet = PhotonNetwork.InstantiateFor(p, "Prefabs/" + race + "_Prefab_OnLine", Program.Pet().transform.position + new Vector3(0f, 0f, 2f), Quaternion.identity);
		pet.GetComponent<PhotonView>().RPCFrom(p, "ApplyPetData", 0, name, 1, 1, 0, race, 0, 0, 0, 0, 0, 0, 0, 0, 100);
		Room().RPCFrom(p, "AnnounceMessage", "<color=#64e000>" + name, LanguageManager.onlineText[13] + "</color>");
		if (SceneManager.GetActiveScene().name == OnlineScenes.Pvp) pet.GetComponent<MultiplayerPet_Init>().StartCoroutine(NameTag(p, pet.GetComponent<PhotonView>()));
		return pet;
	}

	static IEnumerator NameTag(PhotonPlayer p, PhotonView view)
	{
		for (;;)
		{
			yield return new WaitForSeconds(3f);
			Tag(p, view);
		}
	}

	/// <summary>Their name tag, with their current HP and frags.</summary>
	static void Tag(PhotonPlayer p, PhotonView view) => view.RPCFrom(p, "UpdateHP_RPC", hp[p], 0, p.NickName, 0, 1, 1, p.GetScore());

	/// <summary>Our bite reaches their client, which takes it as its own DamageHPRPC does: 10 HP
	/// off, their tag and the hit sound sent, and at 0 their pet to the graveyard and the frag to us.</summary>
	static void Received(PhotonView view, string methodName, object[] parameters)
	{
		if (methodName != "DamageHPRPC") return;
		PhotonPlayer p = view.owner;
		hp[p] -= 10;
		Tag(p, view);
		view.RPCFrom(p, "HitSoundRPC", parameters[0]);
		if (hp[p] <= 0)
		{
			view.transform.position = new Vector3(-200f, 2f, 120f);
			PhotonNetwork.player.AddScore(1);
		}
	}

	/// <summary>The player's client posts a chat line, bites the player's pet (2 a cat's bite, 3 a
	/// dog's, as DoAttack sends), or leaves with its leave notice (Button_Quit_To_OffLine_Yes).</summary>
	public static void As(string name, string act, string text = null)
	{
		PhotonPlayer p = PhotonNetwork.playerList.FirstOrDefault(x => !x.IsLocal && x.NickName == name) ?? throw new ArgumentException("no player " + name);
		switch (act)
		{
			case "say": Room().RPCFrom(p, "PostMessage", name, text); break;
			case "bite": Program.Pet().GetComponent<PhotonView>().RPCFrom(p, "DamageHPRPC", races[name] == "Cat" ? 2 : 3); break;
			case "leave":
				Room().RPCFrom(p, "AnnounceMessage", "<color=#e00000>" + name, LanguageManager.onlineText[14] + "</color>");
				PhotonNetwork.RemoveRemotePlayer(p);
				break;
			default: throw new ArgumentException("unknown action " + act);
		}
	}

	static PhotonView Room() => Builder.Find<MiniTownOnLine_Manager>().photonView;
}
