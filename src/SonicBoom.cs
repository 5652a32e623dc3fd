using UnityEngine;

[System.Serializable]
public class SonicBoom : MonoBehaviour {

	// Un oro ogni volta che la velocita' supera la soglia
	public static int gold;

	public float soglia = 50.0f;

	private CharacterController giocatore;
	private float velocitaPrima;

	public virtual void Start () {
		giocatore = GetComponent<CharacterController>();
		gold = 0;
	}

	public virtual void Update () {
		float velocita = giocatore.velocity.z;
		if (velocita > soglia && velocitaPrima <= soglia) gold++;
		velocitaPrima = velocita;
	}

}
