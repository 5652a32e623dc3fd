using UnityEngine;

[System.Serializable]
public class TotalScore : MonoBehaviour {

	// Punteggio totale della corsa, mostrato da FinalScoreText
	public static float score;

}
