using UnityEngine;

/// <summary>
/// Plays the jump clip once each time the character leaves the ground, and clears the latch on
/// landing.
/// </summary>
[System.Serializable]
public class AnimazioneSalto : MonoBehaviour {

	// Classe che permette al personaggio di attivare e uscire dall'animazione di salto
	
	// Personaggio
	public CharacterController giocatore;
	
	// Animazione di salto
	public AnimationClip salto;
	
	/// <summary>
	/// Latch: 0 means the clip may play again, and 1 means it already played or nothing has landed
	/// yet.
	/// </summary>
	private int volo;

	public virtual void  Update (){
		// Ferma l'animazione di salto appena tocca terra
		if (giocatore.isGrounded) volo=0;
		
		if (!giocatore.isGrounded && !animation.isPlaying && volo==0) {
			// Attiva animazione di salto
			animation.Play(salto.name);
			volo=1;
		}
	}
	
	/// <summary>
	/// Starting at 1 means no jump clip plays until the character has touched ground once.
	/// </summary>
	public AnimazioneSalto (){
		volo = 1;
	}
	
}
