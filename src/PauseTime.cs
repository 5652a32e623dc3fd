using UnityEngine;

[System.Serializable]
public class PauseTime : MonoBehaviour {

	public static bool paused;

	public virtual void Start () {
		paused = false;
	}

	public virtual void Update () {
		// Il tasto "Pause" ferma e riprende il tempo
		if (Input.GetButtonDown("Pause")) {
			paused = !paused;
			Time.timeScale = paused ? 0.0f : 1.0f;
		}
	}

}
