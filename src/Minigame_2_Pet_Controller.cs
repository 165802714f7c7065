/*
 * Steers the pet in minigame two. After StartWalking arrives from the manager, the pet walks
 * forward every frame and turns left or right while the first touch is on that half of the screen.
 * StopWalking ends all motion, and with no touch the pet keeps its current heading.
 */
using UnityEngine;

public class Minigame_2_Pet_Controller : MonoBehaviour
{
	private Animator m_Animator;
	private bool isGameStarted;
	private float h, rotationY;
	private Rect screenLeftPart, screenRightPart;
	private Transform petTransform;

	void Start()
	{
		m_Animator = GetComponent<Animator>();
		petTransform = this.transform;
		// The screen halves are measured once, when the component starts.
		screenLeftPart = new Rect(0.0f, 0.0f, Screen.width / 2.0f, Screen.height);
		screenRightPart = new Rect(Screen.width / 2.0f, 0.0f, Screen.width / 2.0f, Screen.height);
	}

	void Update()
	{
		if (isGameStarted)
		{
			if (Input.touchCount > 0)
			{
				if (screenLeftPart.Contains(Input.GetTouch(0).position))
				{
					h = -1.5f;
				}
				else if (screenRightPart.Contains(Input.GetTouch(0).position))
				{
					h = 1.5f;
				}
				else
				{
					h = 0.0f;
				}
			}
			else
			{
				h = 0.0f;
			}

			// Forward follows the pet's own facing, so turning bends its path along the track at
			// 0.8 units per second of game time.
			petTransform.Translate(Vector3.forward * 0.8f * Time.deltaTime);
			petTransform.Rotate(Vector3.up * h * 60.0f * Time.deltaTime);
			// The heading is tracked in rotationY, which changes by h every frame without time
			// scaling and stays within ±60 degrees. Holding one side for 40 frames turns the pet
			// the full 60 degrees.
			rotationY += h;
			rotationY = Mathf.Clamp(rotationY, -60.0f, 60.0f);
			petTransform.localEulerAngles = new Vector3(petTransform.localEulerAngles.x, rotationY, 0.0f);
		}
	}

	void StartWalking()
	{
		if (!m_Animator.GetBool("Walking"))
		{
			m_Animator.SetBool("Walking", true);
			isGameStarted = true;
		}
	}

	void StopWalking()
	{
		if (m_Animator.GetBool("Walking"))
		{
			m_Animator.SetBool("Walking", false);
			isGameStarted = false;
		}
	}
}
