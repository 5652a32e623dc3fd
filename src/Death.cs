using UnityEngine;

[System.Serializable]
public class Death : MonoBehaviour {

	// Ostacolo mortale: vero quando il giocatore entra nel trigger
	public static bool dead;

	public virtual void Start () {
		dead = false;
	}

	public virtual void OnTriggerEnter ( Collider other ) {
		dead = true;
	}

}
