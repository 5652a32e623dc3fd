/*
 * Speeds the player up and darkens the screen while they are grounded, slower than lento along z,
 * and the action input matches the control scheme. FixedUpdate writes the shared static
 * CharacterMotor.acceleration1, and Update applies the same test to ease three Vignetting settings
 * toward targets or back to zero. The scheme comes from the Controls preference: Normal boosts
 * while NewCon.action is true, Atomic while it is false.
 */
using UnityEngine;

[System.Serializable]
public class Boost : MonoBehaviour {

	
	public  CharacterController player1;
	
	/// <summary>
	/// Forward-speed threshold: boosting applies only while player1.velocity.z is below this.
	/// </summary>
	public  float lento;
	public  float boost;
	public  float blur;
	public  float colour;
	public  float dark;
	public  float normalAcceleration;
	public  float normalize;
	public  float timeEffect;
	
	public  NewCon NewCon;
	
	public  Vignetting Vignetting;
	
	public Boost (){
	lento = 10.0f;
	boost = 100.0f;
	blur = 10.0f;
	colour = 10.0f;
	dark = 10.0f;
	normalAcceleration = 10.0f;
	// Lerp fractions per frame: with timeEffect 0.1 the vignette goes 0, 1, 1.9, 2.71 toward dark
	// 10, and with normalize 0.01 it loses 1% of its value each frame.
	normalize = 0.01f;
	timeEffect = 0.1f;
	}




    public virtual void  FixedUpdate (){
		// Any other Controls value matches neither branch, so acceleration1 keeps whatever was
		// last written.
		if (PlayerPrefs.GetString("Controls") == "Normal") {
			if (!(player1.velocity.z >= lento) && player1.isGrounded && NewCon.action) {
				CharacterMotor.acceleration1 = boost;
			}
			else {
				CharacterMotor.acceleration1 = normalAcceleration;
			}
		}
		if (PlayerPrefs.GetString("Controls") == "Atomic") {
			if (!(player1.velocity.z >= lento) && player1.isGrounded && !NewCon.action) {
				CharacterMotor.acceleration1 = boost;
			}
			else {
				CharacterMotor.acceleration1 = normalAcceleration;
			}
		}
	}
	
	
	 public virtual void  Update (){

     if(PlayerPrefs.GetString("Controls") == "Normal"){	
       if(!(player1.velocity.z >= lento) && player1.isGrounded && NewCon.action){
	  Vignetting.chromaticAberrationIntensity = Mathf.Lerp( Vignetting.chromaticAberrationIntensity, colour,timeEffect);
	  Vignetting.blurVignette = Mathf.Lerp( Vignetting.blurVignette, blur,timeEffect);
	  Vignetting.vignetteIntensity = Mathf.Lerp( Vignetting.vignetteIntensity, dark,timeEffect);
      } else {
	  Vignetting.chromaticAberrationIntensity = Mathf.Lerp( Vignetting.chromaticAberrationIntensity, 0,normalize);
	  Vignetting.blurVignette = Mathf.Lerp( Vignetting.blurVignette, 0,normalize);
	  Vignetting.vignetteIntensity = Mathf.Lerp( Vignetting.vignetteIntensity, 0,normalize);
	  }
	  }
	  
	  if(PlayerPrefs.GetString("Controls") == "Atomic"){	
      if(!(player1.velocity.z >= lento) && player1.isGrounded && !NewCon.action){
	  Vignetting.chromaticAberrationIntensity = Mathf.Lerp( Vignetting.chromaticAberrationIntensity, colour,timeEffect);
	  Vignetting.blurVignette = Mathf.Lerp( Vignetting.blurVignette, blur,timeEffect);
	  Vignetting.vignetteIntensity = Mathf.Lerp( Vignetting.vignetteIntensity, dark,timeEffect);
      } else {
	  Vignetting.chromaticAberrationIntensity = Mathf.Lerp( Vignetting.chromaticAberrationIntensity, 0,normalize);
	  Vignetting.blurVignette = Mathf.Lerp( Vignetting.blurVignette, 0,normalize);
	  Vignetting.vignetteIntensity = Mathf.Lerp( Vignetting.vignetteIntensity, 0,normalize);
	  }
	  }	  
	  
     }
	
}
