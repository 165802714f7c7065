/*
 * Offers three static text checks to other scripts. IsNameBad and IsSpecialCharacter scan fixed
 * lists, while IsStringOk passes text through the shared wf instance and returns its result. Start
 * keeps the object alive across scenes and, one second later, parses the wordsStars text resource
 * into wf, so the word list behind IsStringOk is only fed in after that delay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BadWordsManager : MonoBehaviour
{
	/// <summary>
	/// Entries are compared as lower-cased substrings, so each one also hits inside longer words,
	/// for example "sex" inside "sextet".
	/// </summary>
	public static string[] badNames = { "sucks his", "dick","vagina", "suck my",
		"bastard", "bitch", "</b", "</i", "</color", "</style", "<b", "<i", "<color", "<style", "sex", "fuck",
		"муда", "чмо", "сука", "сволочь", "пидор", "пидар", "пидр", "мразь", "твар", "бля", "ебат", "ебан", "ебал", "еби", "пидер", "ыебу", "ыёб", "уёб", "уеб", "ебну",
		"шлюха", "шлюшка", "хуй", "хуе", "хуё", "пизд", "ебись", "ебат", "секс", "трах", "соси мой","отсоси"};
	public static string[] specialCharacters = {"<width", "<", "</material", "</b", "</i", "</color", "</style", "</size", "<b", "<i", "<color", "<style", "<size", "<material","</", "</width"};
    private static TWordFilter wf = new TWordFilter();

    void Start()
    {
        DontDestroyOnLoad(this);
        wf.setFinishedFunc(stringDone);
        // The coroutine is started by name with waitTime 1f, so renaming WaitForWordsList breaks
        // this call without any compile error.
        StartCoroutine("WaitForWordsList", 1f);
    }

    public static bool IsSpecialCharacter(string specialCharacter)
    {
        Debug.Log("Checked word: " + specialCharacter);

        for (int i = 0; i < specialCharacters.Length; i++)
        {
            // Because the list holds a bare "<", any input containing "<" returns true before the
            // longer tag entries matter.
            if (specialCharacter.ToLower().Contains(specialCharacters[i].ToLower()))
            {
                return true;
            }
        }

        return false;
    }

    public static bool IsNameBad(string name)
    {
        Debug.Log("Checked name: " + name);

        for (int i = 0; i < badNames.Length; i++)
        {
            if (name.ToLower().Contains(badNames[i].ToLower()))
            {
                // Stops at the first match; an input with no listed substring, including an empty
                // one, falls through to false.
                return true;
            }
        }

        return false;
    }

    public static string IsStringOk(string str)
    {
        Debug.Log("Checked string: " + str);
        string check = wf.cleanString(str);
        Debug.Log("Check: " + check);

        return check;
    }

    private void stringDone(string s)
    {
    }

    void getRescourceFile(bool withReplacements)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            Debug.Log("WF: " + withReplacements);
        }

        // With withReplacements false this loads the resource named "wordsStars", and with true it
        // loads "words". A missing asset is only warned about in the Windows editor, and
        // parseString is then never called.
        TextAsset t = Resources.Load("words"+(withReplacements?"":"Stars"), typeof(TextAsset)) as TextAsset;
        if (t == null)
        {
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                Debug.LogWarning("No File Found");
            }
        }
        else
        {
            finishedLoadingWords(t.text);
        }
    }

    void finishedLoadingWords(string wordFileText) {
        wf.parseString(wordFileText);
    }

    private string dots(float startTime, int n) {
        StringBuilder sb = new StringBuilder();
        sb.Append('.', Mathf.RoundToInt(Time.time - startTime) % n);
        return sb.ToString();
    }

    private IEnumerator WaitForWordsList(float waitTime) 
    {
        yield return new WaitForSeconds(waitTime);
        getRescourceFile (false);
    }
}
