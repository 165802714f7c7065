/*
 * Pays out minigame three's finish reward, which starts at 75. Each non-player runner that crosses
 * first lowers it by 15 and is sent StopRun, so a player who finishes behind two rivals gets 45.
 */
using UnityEngine;

public class Minigame_3_Finish : MonoBehaviour
{
	public Minigame_3_Manager minigame3Manager;
	private int finishReward;

	void Start()
	{
		finishReward = 75;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			minigame3Manager.Stop_Minigame(finishReward);
		}
		else
		{
			finishReward -= 15;
			other.SendMessage("StopRun", SendMessageOptions.RequireReceiver);
		}
	}
}
