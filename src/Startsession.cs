/*
 * Opens a server-side session at startup and keeps its id in public static fields. Start captures
 * one timestamp and starts initSession and getSessionID together, so both requests carry the same
 * session_start_local text, and getSessionID stores the id the server returns. OnGUI's button
 * sends placeholder results through closeSession once an id is known. Every URL starts with the
 * GlobalUrl preference.
 */
using UnityEngine;
using System;
using System.Collections;

[System.Serializable]
public class Startsession : MonoBehaviour {

	private string secretKey = "SECRET_KEY"; 

	private string addSessionUrl = "addsession.php?";
	
	private string closeSessionUrl = "add_session_results.php?";
	
	private string getSessionIdUrl = "get_session_id.php?";
	
	private int fakeuser = 1;
	private int fakescore = 1000;
	private int fakedifficulty = 1;
	private string fakeurl = "dsfsdf";
	
	public static int current_userid = 1;
	
	/// <summary>
	/// Zero means no session id yet; OnGUI will not close a session while it is zero.
	/// </summary>
	public static int current_sessionid = 0;

	public virtual void Start () {
	
	
	DateTime session_start_local = DateTime.Now;
	
	// The literal 1s fill isHighQuality, isPure, control_id, level_id, difficulty_id and
	// isHandsOn.
	StartCoroutine_Auto(initSession(session_start_local, SystemInfo.graphicsDeviceName, SystemInfo.graphicsShaderLevel, 1, 1, current_userid, 1, 1, 1, 1));
	
	StartCoroutine_Auto(getSessionID(current_userid, session_start_local));


	
	
	}
		
public virtual IEnumerator getSessionID(dynamic user_id,dynamic session_start_local ){
	
	// Uses the default ToString, as initSession does, so the timestamp text matches the one sent
	// there.
	dynamic my_url = PlayerPrefs.GetString("GlobalUrl") +getSessionIdUrl+"user_id="+user_id+"&session_start_local="+WWW.EscapeURL(""+session_start_local.ToString());

	WWW hs_get = new WWW(my_url as string);
		yield return hs_get;
		
		// A failed request sets the id to 0 and does not retry.
		if(!string.IsNullOrEmpty(hs_get.error)){
		
		print("There was an error getting the session ID: "+hs_get.error);
		current_sessionid = 0;
		

		
		print(current_sessionid);
		
		
		} else {
		var queryResult = hs_get.text;
			if(!string.IsNullOrEmpty(queryResult)){
		current_sessionid = UnityScript.Lang.UnityBuiltins.parseInt(queryResult);
		print("Id di sessione "+current_sessionid);
			} else {
			// An empty reply sets the id to 0, waits one second and starts a new getSessionID
			// through getSessionID_Retry; there is no limit on attempts.
			current_sessionid = 0;
		yield return new WaitForSeconds(1);
		getSessionID_Retry(user_id, session_start_local);
			}
}
}
public virtual void getSessionID_Retry(dynamic user_id,dynamic session_start_local ){
StartCoroutine_Auto(getSessionID(user_id, session_start_local));
}	
	
	
	
	
	
	
	

public virtual IEnumerator initSession(dynamic session_start_local,dynamic GraphicDeviceName,dynamic GraphicShadersLevel, dynamic isHighQuality,dynamic isPure,dynamic user_id,dynamic control_id,dynamic level_id,dynamic difficulty_id,dynamic isHandsOn ){

		dynamic hash = Md5.Md5Sum((user_id+secretKey) as string);
        dynamic my_url = PlayerPrefs.GetString("GlobalUrl")+addSessionUrl+"session_start_local="+WWW.EscapeURL(""+session_start_local.ToString())+"&GraphicDeviceName="+WWW.EscapeURL(GraphicDeviceName as string)+"&GraphicShadersLevel="+GraphicShadersLevel+"&isHighQuality="+isHighQuality+"&isPure="+isPure+"&user_id="+user_id+"&control_id="+control_id+"&level_id="+level_id+"&difficulty_id="+difficulty_id+"&isHandsOn="+isHandsOn+"&hash="+hash;
		WWW hs_post = new WWW(my_url as string);

		yield return hs_post;

		if(!string.IsNullOrEmpty(hs_post.error)){

			print("There was an error posting the high score: "+hs_post.error);

		}
	}
	
	
	
	
	
	
	
	
	public virtual IEnumerator closeSession(dynamic id,dynamic isLevelComplete,dynamic score, dynamic max_speed,dynamic run_distance,dynamic gold,dynamic dots,dynamic session_end_local ){

		dynamic hash = Md5.Md5Sum((id+secretKey) as string);
		// session_end_local goes through ToString before escaping, so a preformatted string, as
		// OnGUI passes, is used as is.
		dynamic my_url = PlayerPrefs.GetString("GlobalUrl")+closeSessionUrl+"id="+id+"&isLevelComplete="+isLevelComplete+"&score="+score+"&max_speed="+max_speed+"&run_distance="+run_distance+"&gold="+gold+"&dots="+dots+"&session_end_local="+WWW.EscapeURL(""+session_end_local.ToString())+"&hash="+hash;
		print(my_url);
		WWW hs_post = new WWW(my_url as string);
		yield return hs_post;

		if(!string.IsNullOrEmpty(hs_post.error)){

			print("There was an error posting the high score: "+hs_post.error);

		}
	}
	
	
	



        public virtual void OnGUI(){	
	if(GUI.Button(new Rect(10, 70, 50, 30), "Click")){
	if(current_sessionid != 0){
	// Fixed values fill isLevelComplete, score, max_speed, run_distance, gold and dots.
	StartCoroutine_Auto(closeSession(current_sessionid, 1, 98,34,54,10,20, DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
	}
	};
	}
	
	
	
	
	
	
	

}
