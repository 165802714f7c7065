/*
 * Plays the pet's jump in minigame one. DoJump, sent by the manager on each click, sets the
 * Jumping animator flag and starts three timers: the collider is off from 0.8 to 1.3 seconds and
 * the flag clears at 1.6 seconds.
 */
using UnityEngine;
using System.Collections;

public class Minigame_1_Pet_Controller : MonoBehaviour
{
	private Animator m_Animator;
	public Collider petCollider;

	void Start()
	{
		m_Animator = GetComponent<Animator>();
	}

	void DoJump()
	{
		// Clicks during a jump are ignored, so the timers of two jumps never overlap.
		if (!m_Animator.GetBool("Jumping"))
		{
			m_Animator.SetBool("Jumping", true);
			StartCoroutine("DisableCollider", 0.8f);
			StartCoroutine("EnableCollider", 1.3f);
			StartCoroutine("StopJump", 1.6f);
		}
	}

	IEnumerator DisableCollider(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		petCollider.enabled = false;
	}

	IEnumerator EnableCollider(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		petCollider.enabled = true;
	}

	IEnumerator StopJump(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		m_Animator.SetBool("Jumping", false);
	}
}
