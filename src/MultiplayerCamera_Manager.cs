/*
 * Keeps the main camera easing toward a point above and behind the local pet at one of five zoom
 * distances; the pet's transform arrives through the AssignPlayerTransform message. The other
 * methods are also reached by SendMessage and drive the death overlay and the death countdown
 * shown through the UI's window and label arrays.
 */
using UnityEngine;

public class MultiplayerCamera_Manager : MonoBehaviour
{
	private Transform pTransform;

	private Transform cTransform;

	public SpriteRenderer deadEffect;

	/// <summary>
	/// Has no fallback lookup, so it must be set for the death-counter methods.
	/// </summary>
	public MiniTownOnLine_UI mGUI;

	private int zoomMode;

	private void Start()
	{
		cTransform = base.transform;
		zoomMode = 0;
		if (deadEffect == null)
		{
			deadEffect = GetComponentInChildren<SpriteRenderer>();
		}
	}

	private void LateUpdate()
	{
		if (pTransform != null)
		{
			// Lerp by deltaTime*4 closes a share of the remaining gap each frame, about 0.07 at 60
			// fps; zoom -2 sits 8 up and 4.5 back, and zoom 2 sits 4 up and 2.3 back.
			if (zoomMode == -2)
			{
				cTransform.position = Vector3.Lerp(cTransform.position, new Vector3(pTransform.position.x, pTransform.position.y + 8f, pTransform.position.z - 4.5f), Time.deltaTime * 4f);
			}
			else if (zoomMode == -1)
			{
				cTransform.position = Vector3.Lerp(cTransform.position, new Vector3(pTransform.position.x, pTransform.position.y + 7f, pTransform.position.z - 4f), Time.deltaTime * 4f);
			}
			else if (zoomMode == 0)
			{
				cTransform.position = Vector3.Lerp(cTransform.position, new Vector3(pTransform.position.x, pTransform.position.y + 6f, pTransform.position.z - 3.5f), Time.deltaTime * 4f);
			}
			else if (zoomMode == 1)
			{
				cTransform.position = Vector3.Lerp(cTransform.position, new Vector3(pTransform.position.x, pTransform.position.y + 5f, pTransform.position.z - 2.9f), Time.deltaTime * 4f);
			}
			else if (zoomMode == 2)
			{
				cTransform.position = Vector3.Lerp(cTransform.position, new Vector3(pTransform.position.x, pTransform.position.y + 4f, pTransform.position.z - 2.3f), Time.deltaTime * 4f);
			}
		}
	}

	private void AssignPlayerTransform(Transform pPet)
	{
		pTransform = pPet;
	}

	private void ZoomCamera(int zoom)
	{
		// Steps are relative and clamped, so from 2 a further +1 stays at 2.
		zoomMode += zoom;
		zoomMode = Mathf.Clamp(zoomMode, -2, 2);
	}

	private void Dead_Effect(int dead)
	{
		if (dead == 0)
		{
			deadEffect.enabled = false;
		}
		else if (dead == 1)
		{
			deadEffect.enabled = true;
		}
		else
		{
			Debug.Log("Dead Effect Error");
		}
	}

	private void Show_Dead_Counter_Window(int trigger)
	{
		if (trigger == 0)
		{
			mGUI.window[10].SetActive(false);
		}
		else if (trigger == 1)
		{
			mGUI.window[10].SetActive(true);
		}
		else
		{
			Debug.Log("Dead Effect Error");
		}
	}

	private void Update_Dead_Counter(int deadCounter)
	{
		mGUI.label[19].text = deadCounter.ToString();
	}

	private void Switch_On_Ress_Button()
	{
		mGUI.label[19].text = LanguageManager.onlineText[18];
		mGUI.ressurect_Button.interactable = true;
	}
}
