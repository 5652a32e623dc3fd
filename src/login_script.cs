/*
 * Keeps this object across scene loads and holds a static user id.
 */
using UnityEngine;

[System.Serializable]
public class login_script : MonoBehaviour {



		public static int user_id_volatile = 1;
	public virtual void Awake () {
		DontDestroyOnLoad(this);
	}

}
