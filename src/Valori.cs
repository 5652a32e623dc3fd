/*
 * Each frame it recomputes the run's shared values from the player: top forward speed, whole units
 * moved along z since Start, and dots times valoreBonus, whose sum goes to TotalScore.
 */
using UnityEngine;

[System.Serializable]
public class Valori : MonoBehaviour {

	// Valori della corsa, letti da LoadAndScore_legacy
	public static int punteggio;
	public static float velocita;
	public static int distanza;
	public static int puntiBonus;

	// Punti di ogni pallino bonus
	public int valoreBonus = 100;

	private CharacterController giocatore;
	private float partenza;

	public virtual void Start () {
		giocatore = GetComponent<CharacterController>();
		partenza = transform.position.z;
		velocita = 0;
	}

	public virtual void Update () {
		if (giocatore.velocity.z > velocita) velocita = giocatore.velocity.z;
		distanza = (int)(transform.position.z - partenza);
		puntiBonus = NewScore.bonusPoints * valoreBonus;
		// For example, top speed 30.7, distance 120 and 2 dots give 30 + 120 + 200 = 350.
		punteggio = (int)velocita + distanza + puntiBonus;
		TotalScore.score = punteggio;
	}

}
