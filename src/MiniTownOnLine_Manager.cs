/*
 * Runs the town's shared chat and weather over Photon RPCs and loads the chat word list. Chat
 * lines travel through the server to every client. Each client keeps the latest 32 lines and
 * redraws label 3 from them through the word filter. Weather alternates sun and rain: every client
 * runs a timer coroutine that restarts on each weather RPC, but only this view's owner fires the
 * next RPC when the timer ends.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;

public class MiniTownOnLine_Manager : Photon.MonoBehaviour {

    private TWordFilter wf = new TWordFilter();
    public MiniTownOnLine_UI mGUI;

    public List<string> messages;

    public float timeForRain;
    public float timeForSun;

    void Start () {
        
		if (mGUI == null) {
		
			mGUI = GetComponent<MiniTownOnLine_UI>();
		
		}
		
		wf.setFinishedFunc(stringDone);
        StartCoroutine("WaitForWordsList", 1f);
        // The first cycle is sun, so the rain RPC goes out after timeForSun.
        StartCoroutine("WeatherToAll", "StartRainToAll");

    }
    
	[PunRPC]
    public void StartRainToAll() {
        GameObject.Find("WeatherManager").SendMessage("StartRain");
        // StopCoroutine with a string only stops coroutines started with that string, which is why
        // every weather timer is started by name.
        StopCoroutine("WeatherToAll");
        StartCoroutine("WeatherToAll", "StopRainToAll");
    }

    [PunRPC]
    public void StopRainToAll() {
        GameObject.Find("WeatherManager").SendMessage("StopRain");
        StopCoroutine("WeatherToAll");
        StartCoroutine("WeatherToAll", "StartRainToAll");
    }

	/// <summary>
	/// Sun lasts timeForSun and rain timeForRain. Every client keeps the clock, so a new master
	/// client carries it on, but only the master client sends the change to everyone.
	/// </summary>
	private IEnumerator WeatherToAll (string rpcName) {

		// Example: waiting to start rain means the sun is on, so the wait is timeForSun. A
		// StopRainToAll wait uses timeForRain.
		yield return new WaitForSeconds(rpcName == "StartRainToAll" ? timeForSun : timeForRain);

		if (photonView.isMine) {

			photonView.RPC(rpcName, PhotonTargets.All);

		}

	}

    public void PostChatMessage(String petName, string chatMessage) {

        // Empty text and a single space are dropped. Other all-whitespace text is still sent.
        if (chatMessage != String.Empty && chatMessage != " ") {
        
            object[] aobjInformation = new object[2] { petName , chatMessage };
            // AllViaServer routes the message through the server to every client, the sender
            // included, so all clients add lines in the same order.
            photonView.RPC("PostMessage", PhotonTargets.AllViaServer, aobjInformation);
        
        }

    }

    [PunRPC]
    public void PostMessage(string pName, string message) {

        string sender = "<color=#000000ff>" + pName + ":</color><i> " + message + " </i>";
        messages.Add(sender);

        // Caps the history at 32 lines, so adding the 33rd line removes the oldest one.
        if (messages.Count > 32) {
            
            messages.RemoveAt(0);
        
            }
        
            UpdateChatBox();
    }

    public void AnnounceChatMessage(String announcerName, string announceMessage) {
        
            object[] aobjInformation = new object[2] { announcerName , announceMessage };
            photonView.RPC("AnnounceMessage", PhotonTargets.AllViaServer, aobjInformation);

    }

    [PunRPC]
    public void AnnounceMessage(string aName, string message) {

        string sender = aName + " " + message;
        messages.Add(sender);

        if (messages.Count > 32) {
            
            messages.RemoveAt(0);

            }
            
            UpdateChatBox();
        }

    private void UpdateChatBox() {
            
            // The label is cleared and rebuilt from the whole list on each call, so lines dropped
            // from the list also leave the view.
            mGUI.label[3].text = String.Empty;
        
        for (int i = 0;i < messages.Count;i++) {

            mGUI.label[3].text += wf.cleanString("\n" + messages[i]);
        
            }
    }

    private void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {}

    private void stringDone(string s) {}

    private void getRescourceFile(bool withReplacements) {

        UnityEngine.Debug.Log("WF: " + withReplacements);
        // Passing false loads the wordsStars asset and true loads words. If neither is found,
        // parseString is never called.
        var txt = Resources.Load("words" + (withReplacements ? "" : "Stars"), typeof(TextAsset)) as TextAsset;

        if (txt == null) {
            
            UnityEngine.Debug.LogWarning("No File Found");

        }
        else {
            
            finishedLoadingWords(txt.text);


        }
    }

    private void finishedLoadingWords(string wordFileText) {
        
        wf.parseString(wordFileText);
        
    }

    private string dots(float startTime, int n) {
		
        var sb = new StringBuilder();
        // Example: with 7.4 seconds since startTime and n of 4, rounding gives 7, and 7 % 4 gives
        // three dots.
        sb.Append('.', Mathf.RoundToInt((Time.time - startTime)) % n);

        return sb.ToString();
        
    }

	private IEnumerator WaitForWordsList (float waitTime) {
		
		yield return new WaitForSeconds(waitTime);
		
        getRescourceFile(false);
		
	}

}
