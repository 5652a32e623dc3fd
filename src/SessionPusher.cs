/*
 * Builds one query URL describing a whole play session, from device details to results, and sends
 * it without waiting for the reply.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SessionPusher : MonoBehaviour {

	private string secretKey = "SECRET_KEY"; 

	
	private string PushSessionUrl = "push_session.php?";
	
	/// <summary>
	/// Set in Start, but PushSession's parameter of the same name shadows it, so PushSession uses
	/// the caller's value.
	/// </summary>
	private object session_start_local;
	
	public virtual void Start () {
	session_start_local = DateTime.Now;
	}
	
	public virtual void PushSession(dynamic session_start_local,dynamic GraphicDeviceName,dynamic GraphicShadersLevel, dynamic isHighQuality,dynamic isPure,dynamic user_id,dynamic control_id,dynamic level_id,dynamic difficulty_id,dynamic isHandsOn,dynamic isLevelComplete,dynamic score, dynamic max_speed,dynamic run_distance,dynamic gold,dynamic dots,dynamic session_end_local ){
	
		dynamic hash = Md5.Md5Sum((user_id+secretKey) as string);
		// Both times must be values with ToString(format), such as DateTime, and GraphicDeviceName
		// must be a string; these are escaped, while the other fields are appended raw.
		dynamic url = PlayerPrefs.GetString("GlobalUrl")+PushSessionUrl+"session_start_local="+WWW.EscapeURL(""+session_start_local.ToString("yyyy/MM/dd HH:mm:ss"))+"&GraphicDeviceName="+WWW.EscapeURL(GraphicDeviceName as string)+"&GraphicShadersLevel="+GraphicShadersLevel+"&isHighQuality="+isHighQuality+"&isPure="+isPure+"&user_id="+user_id+"&control_id="+control_id+"&level_id="+level_id+"&difficulty_id="+difficulty_id+"&isHandsOn="+isHandsOn+"&isLevelComplete="+isLevelComplete+"&score="+score+"&max_speed="+max_speed+"&run_distance="+run_distance+"&gold="+gold+"&dots="+dots+"&session_end_local="+WWW.EscapeURL(""+session_end_local.ToString("yyyy/MM/dd HH:mm:ss"))+"&hash="+hash;
		WWW hs_post = new WWW(url as string);
	}
	
	

}
