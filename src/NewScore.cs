/*
 * Counts the bonus dots touched in one shared static counter and hides each touched dot.
 */
using UnityEngine;

[System.Serializable]
public class NewScore : MonoBehaviour {

	// Pallini bonus presi nella corsa
	public static int bonusPoints;

	public virtual void Start () {
		bonusPoints = 0;
	}

	public virtual void OnTriggerEnter ( Collider other ) {
		bonusPoints++;
		GetComponent<Renderer>().enabled = false;
	}

}
