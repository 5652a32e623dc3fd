/*
 * On-screen form for sending and fetching high scores: OnGUI lets the user edit both URLs and the
 * user, score and difficulty values, then starts postScore or getScores from its buttons.
 * postScore sends the values plus a hash as a GET query and shows the built URL. getScores writes
 * the server's reply into this object's GUIText.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class HSController : MonoBehaviour {

	/// <summary>
	/// Appended to the hashed values but never written into the URL.
	/// </summary>
	private string secretKey = "SECRET_KEY"; 

	public string addScoreUrl = "http://www.scores.example/addscore.php?";
	public string highscoreUrl = "http://www.scores.example/display.php";
	
	public int fakeuser = 1;
	public int fakescore = 1000;
	public int fakedifficulty = 1;
	public string fakeurl = "dsfsdf";
	



	public virtual void Start () {
	
	}
	public  virtual IEnumerator postScore(dynamic user_id,dynamic score,dynamic difficulty_id){
	
		// Starting with a string literal makes every + a text join, so user 1, score 1000 and
		// difficulty 1 are hashed as 110001 followed by the key.
		dynamic hash = Md5.Md5Sum((""+user_id+score+difficulty_id+secretKey) as string);
		dynamic highscore_url = addScoreUrl+"user_id="+user_id+"&score="+score+"&difficulty_id="+difficulty_id+"&hash="+hash;
		fakeurl = (highscore_url as string);
		WWW hs_post = new WWW(highscore_url as string);
		yield return hs_post;
		
		if(!string.IsNullOrEmpty(hs_post.error)){
			print("There was an error posting the high score: "+hs_post.error);
		}
	}
	public  virtual IEnumerator getScores(){
		// Shown until the request finishes; on error this placeholder stays.
		this.gameObject.guiText.text = "Loading Scores";
		WWW hs_get = new WWW(highscoreUrl);
		yield return hs_get;
		
		if(!string.IsNullOrEmpty(hs_get.error)){
			print("There was an error getting the high score: "+hs_get.error);
		} else {
		this.gameObject.guiText.text = hs_get.text;
		
		}
	}
	
	public virtual void OnGUI(){	
	fakeuser = UnityScript.Lang.UnityBuiltins.parseInt(GUI.TextField(new Rect(10, 50, 200, 20),(""+fakeuser), 25));
	addScoreUrl=GUI.TextField(new Rect(10, 10, 500, 20), addScoreUrl, 256);
	highscoreUrl=GUI.TextField(new Rect(10, 30, 500, 20), highscoreUrl, 256);
	fakescore = UnityScript.Lang.UnityBuiltins.parseInt(GUI.TextField(new Rect(10, 70, 200, 20),(""+fakescore), 25));
	fakedifficulty = UnityScript.Lang.UnityBuiltins.parseInt(GUI.TextField(new Rect(10, 90, 200, 20),(""+fakedifficulty), 25));
	GUI.Label(new Rect(500, 10, 1500, 20), fakeurl);
	if(GUI.Button(new Rect(10, 130, 100, 30), "SEND SCORE")){
	StartCoroutine_Auto(postScore(fakeuser, fakescore, fakedifficulty));
	};
	if(GUI.Button(new Rect(10, 160, 100, 30), "LOAD SCORE")){
	StartCoroutine_Auto(getScores());
	};
	}		 
	
}
