/*
 * Drives a rival runner in minigame three. After StartRun, the runner moves forward at a speed
 * that decays toward 0.8, while a coroutine picks a random grade every 1.5 seconds and raises the
 * speed again. StopRun halts movement and turns the trail off, and the animator's Blend value
 * tracks the current speed.
 */
using UnityEngine;
using System.Collections;

public class Minigame_3_Bot : MonoBehaviour
{
	private Animator m_Animator;
	private CharacterController m_Controller;
	private PetInitBot petInitBot;
	private bool isGameStarted;
	public float m_Speed;

	void Start()
	{
		m_Animator = GetComponent<Animator>();
		m_Controller = GetComponent<CharacterController>();
		petInitBot = GetComponent<PetInitBot>();
		m_Speed = 3.7f;
	}

	void Update()
	{
		if (isGameStarted)
		{
			// The speed drops by 0.5 per second, so starting from 3.7 it reaches the 0.8 floor
			// after 5.8 seconds unless a boost comes first.
			m_Speed -= Time.deltaTime * 0.5f;
			m_Speed = Mathf.Clamp(m_Speed, 0.8f, 3.7f);
			m_Controller.Move(Vector3.forward * m_Speed * Time.deltaTime);
			m_Animator.SetFloat("Blend", m_Speed);
		}
	}

	/// <summary>
	/// Grades 0 to 3 set the speed to 3.7, 2.7, 1.7 or 1.0; any other grade leaves it unchanged.
	/// </summary>
	void SpeedUp(int grade)
	{
		if (grade == 0)
		{
			m_Speed = 3.7f;
		}
		else if (grade == 1)
		{
			m_Speed = 2.7f;
		}
		else if (grade == 2)
		{
			m_Speed = 1.7f;
		}
		else if (grade == 3)
		{
			m_Speed = 1.0f;
		}
	}

	void StartRun()
	{
		if (!m_Animator.GetBool("Minigame_3_Move"))
		{
			m_Animator.SetBool("Minigame_3_Move", true);
			isGameStarted = true;
			StartCoroutine("RandomSpeedUp", 1.5f);
			petInitBot.SetTrailOn();
		}
	}

	void StopRun()
	{
		if (m_Animator.GetBool("Minigame_3_Move"))
		{
			m_Animator.SetBool("Minigame_3_Move", false);
			isGameStarted = false;
			petInitBot.SetTrailOff();
		}
	}

	IEnumerator RandomSpeedUp(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);

		// Range over 0 to 100 gives about: 80% full speed, 15% grade 1, 3% grade 2, 3% grade 3.
		int randomNumber = Random.Range(0, 101);

		if (randomNumber < 80)
		{
			SpeedUp(0);
		}
		else if (randomNumber >= 80 && randomNumber < 95)
		{
			SpeedUp(1);
		}
		else if (randomNumber >= 95 && randomNumber < 98)
		{
			SpeedUp(2);
		}
		else if (randomNumber >= 98)
		{
			SpeedUp(3);
		}

		StartCoroutine("RandomSpeedUp", 1.5f);
	}
}
