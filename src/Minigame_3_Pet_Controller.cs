/*
 * Drives the pet forward at a speed that decays by 0.5 per second within 0.8..3.7 and mirrors that
 * speed into the animator's Blend parameter. The manager's SpeedUp messages raise it by grade, and
 * StartWalking/StopWalking toggle movement.
 */
using UnityEngine;

public class Minigame_3_Pet_Controller : MonoBehaviour {
	
	private Animator m_Animator;
	
	private CharacterController m_Controller;
	
	private bool isGameStarted = false;

	public float m_Speed;

	// Use this for initialization
	void Start () {
		m_Animator = GetComponent<Animator>();
		m_Controller = GetComponent<CharacterController>();
		m_Speed = 3.7f;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (isGameStarted)
		{
			m_Speed -= Time.deltaTime * 0.5f;
			m_Speed = Mathf.Clamp(m_Speed, 0.8f, 3.7f);

			m_Controller.Move(Vector3.forward * m_Speed * Time.deltaTime);

			m_Animator.SetFloat("Blend", m_Speed);
		}
	}

	/// <summary>
	/// Grade 0 restores the maximum of 3.7 and grade 3 gives 1; any other value leaves the speed
	/// unchanged. From 3.7 the decay reaches the 0.8 floor after 5.8 seconds.
	/// </summary>
	void SpeedUp(int grade)
	{
		if (grade == 0)
		{
			m_Speed = 3.7f;
		}
		if (grade == 1)
		{
			m_Speed = 2.7f;
		}
		if (grade == 2)
		{
			m_Speed = 1.7f;
		}
		if (grade == 3)
		{
			m_Speed = 1f;
		}


	}
	
	void StartWalking()
	{
		if (m_Animator.GetBool("Minigame_3_Move") == false)
		{
			m_Animator.SetBool("Minigame_3_Move", true);
			isGameStarted = true;	
		}
	}

	void StopWalking()
	{
		if (m_Animator.GetBool("Minigame_3_Move"))
		{
			m_Animator.SetBool("Minigame_3_Move", false);
			isGameStarted = false;
		}
	}
}
