/*
 * Posts a fixed status message to Twitter from a GUI button, using the TwitterUser and
 * TwitterPassword preferences.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Twitter : MonoBehaviour {

	public virtual void OnGUI(){
	 if(GUI.Button(new Rect(10, 150, 160, 40), "Twitter Send")){
                 StartCoroutine_Auto(TwitterSend(PlayerPrefs.GetString("TwitterUser"),PlayerPrefs.GetString("TwitterPassword"), "Testing twitter high score for #fotonica"));
       }
	}
	public virtual IEnumerator TwitterSend(string username,string password,string message){
		
	    // Credentials go in the user-info part of the URL, the message travels as the status form
	    // field, and the result is only printed.
	    string twitterURL = "http://" +username+":"+password+"@twitter.com/statuses/update.json";
	    WWWForm twitterForm = new WWWForm();
	    twitterForm.AddField("status", message);
	    WWW WWWpost = new WWW(twitterURL, twitterForm);
	    yield return WWWpost;
	    if(!string.IsNullOrEmpty(WWWpost.error)){
                 print("Twitter posting error");
       } else {
                 print("Twitter posting done");
       }
	  }
	
}
