/*
 * Launches any CharacterController that enters this trigger along the cannon's rotation angle for
 * lunghezza seconds, playing the attached audio. OnTriggerEnter starts scatto, which raises the
 * cannon and static inacannon flags for that time. While the flag is set, FixedUpdate moves the
 * stored controller, and it eases the static effect value toward blur or zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Cannon : MonoBehaviour {

	private GameObject player1;
	private CharacterController controller1;
	private GameObject player2;
	private CharacterController controller2;
	
	public float lunghezza = 0.5f;
	public float potenza = 50.0f;
	public float angle;
	public Vector3 axis;
	public static  float effect;
	public static  bool inacannon;
	
	private bool cannon;
	
	public float blur;
	public float timeEffect;
	
	public Cannon (){

	lunghezza = 0.5f;
	potenza = 50.0f;
	axis = Vector3.zero;
	blur = 0.05f;
	timeEffect = 0.1f;
	}


    public virtual void  Start (){

    }
	
	 public virtual void  OnTriggerEnter ( Collider other  ){
		
		if (other.gameObject.GetComponent( typeof( CharacterController ) ) == null) return;
		controller1 = (other.gameObject.GetComponent( typeof( CharacterController ) ) as CharacterController);

		StartCoroutine_Auto (scatto()) ;


	}
	
	
	public virtual IEnumerator  scatto (){
	
		cannon = true;
		inacannon = true;
		audio.Play();
		yield return new WaitForSeconds (lunghezza);
		cannon = false;
		inacannon = false;


	}
	
	
    public virtual void  FixedUpdate (){
         transform.rotation.ToAngleAxis(out angle, out axis);


		if (cannon) {
        // Only the rotation angle is used, not the axis: with potenza 50 and angle 30, each step
        // moves (0, 25, 43.3).
        controller1.Move(new Vector3(0.0f, potenza * Mathf.Sin(Mathf.PI*angle/180) ,potenza * Mathf.Cos(Mathf.PI*angle/180)));
       effect = Mathf.Lerp(effect, blur,timeEffect);
		}
		else{

		effect = Mathf.Lerp(effect, 0,timeEffect);

		}

	}
	
}
