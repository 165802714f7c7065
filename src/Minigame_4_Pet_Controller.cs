/*
 * Moves the pet forward at 3.7 units per second while it is controllable, and a click starts a
 * jump. The jump is a chain of timed coroutines: DoJump removes control, StartJump (0.9 s) lifts
 * the pet, MidJump (1.2 s) ends the lift, StopFlying (1.4 s) returns control, and StopJump (1.6 s)
 * restores the walk animation. SimpleMove runs every frame to supply gravity. The manager's
 * StartWalking and StopWalking messages begin and end the run.
 */
using UnityEngine;
using System.Collections;

public class Minigame_4_Pet_Controller : MonoBehaviour {
	
	private Animator m_Animator;
	
	private CharacterController m_Controller;
	
	private bool isGameStarted = false;

	private bool canControl;
	
	private bool jumping;
	
	private bool flying;
	
	// Use this for initialization
	void Start () {
		m_Animator = GetComponent<Animator>();
		m_Controller = GetComponent<CharacterController>();
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isGameStarted && canControl)
		{
			m_Controller.Move(Vector3.forward * 3.7f * Time.deltaTime);			
			
			if(Input.GetMouseButtonDown(0))
			{
				DoJump();
			}
		}
		else if (isGameStarted && canControl == false)
		{			
			Vector3 mover = Vector3.forward;
			
			if (jumping)
			{
				mover.y = 5.0f;
				m_Controller.Move(mover * Time.deltaTime);
			}
			
			if (flying)
            {
				m_Controller.Move(new Vector3(transform.forward.x, 0, transform.forward.z) * Time.deltaTime * 4);
			}
		}
		
		// SimpleMove ignores the y part of its argument and applies gravity itself, so this call
		// is what brings the pet back down after the lift.
		m_Controller.SimpleMove(Vector3.down * 9.81f * Time.deltaTime);
	}
	
	
	/// <summary>
	/// Clearing canControl blocks further clicks until StopFlying runs. The named StopCoroutine
	/// calls clear any leftover timers before the new chain starts.
	/// </summary>
	void DoJump ()
	{
		if (canControl)
		{
			if (jumping == false && flying == false)
			{
				canControl = false;
				flying = false;
				jumping = false;
				
				m_Animator.SetBool("Moving", false);
				m_Animator.SetBool("Jumping", true);
				
				StopCoroutine("StopJump");
				StopCoroutine("StartJump");
				StopCoroutine("MidJump");
				StopCoroutine("StopFlying");
				StartCoroutine("StartJump", 0.9f);
				StartCoroutine("StopFlying", 1.4f);
				
			}	
		}
		
	}
	
	IEnumerator StartJump(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		jumping = true;
		flying = true;
		
		StartCoroutine("MidJump", 0.3f);
	}
	
	IEnumerator MidJump(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		jumping = false;
		
		StartCoroutine("StopJump", 0.4f);
	}
	
	IEnumerator StopJump(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		
		m_Animator.SetBool("Jumping", false);
		
		// The walk animation comes back only if the run was not stopped during the jump.
		if (isGameStarted)
		{
			m_Animator.SetBool("Moving", true);
		}
	}
	
	IEnumerator StopFlying(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		canControl = true;
		flying = false;
	}

	
	void StartWalking()
	{
		if (m_Animator.GetBool("Moving") == false)
		{
			m_Animator.SetBool("Moving", true);
			isGameStarted = true;
			canControl = true;
		}
	}

	/// <summary>
	/// Unlike StartWalking it acts unconditionally; clearing isGameStarted alone stops all movement
	/// in Update except the gravity call.
	/// </summary>
	void StopWalking()
	{		
		m_Animator.SetBool("Moving", false);
		isGameStarted = false;
	}
}
