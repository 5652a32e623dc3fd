using UnityEngine;

[System.Serializable]
public class NewCon : MonoBehaviour {

	// Controllo a un tasto: vero finche' il tasto "Action" e' premuto
	public bool action;

	public virtual void Update () {
		action = Input.GetButton("Action");
	}

}
