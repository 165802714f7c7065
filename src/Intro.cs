/*
 * Plays the intro: the logo fades in, then fades out at half speed while slowly growing, and after
 * two seconds the main menu scene starts loading.
 */
using System.Collections;
using System.Collections.Generic;

using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Intro : MonoBehaviour
{
	public SpriteRenderer logo;
	public bool isDecreasing = false;
	
	void Start()
	{
        // The load is timed on its own and does not wait for the fade to finish.
        StartCoroutine("ChangeLevel", 2.0f);
	}

	void LateUpdate()
	{
		if (logo.color.a < 1 && !isDecreasing)
		{
            logo.color += new Color (0, 0, 0, Time.deltaTime * 1);
		}
		else if (logo.color.a >= 1 && !isDecreasing)
		{
			// Once full alpha is reached the direction flips for good, because nothing sets
			// isDecreasing back to false.
			isDecreasing = true;
		}
		
		if (logo.color.a > 0 && isDecreasing)
		{
            // At half the fade-in rate, going from alpha 1 to 0 takes about two seconds.
            logo.color += new Color (0, 0, 0, Time.deltaTime * -0.5f);
		}

        logo.transform.localScale += new Vector3(0.05f * Time.deltaTime,
                                                  0.05f * Time.deltaTime,
                                                  0.05f * Time.deltaTime);
    }

    IEnumerator ChangeLevel(float waitTime)
    {
    	yield return new WaitForSeconds(waitTime);

        SceneManager.LoadSceneAsync("01_MainMenu");
    }
}
