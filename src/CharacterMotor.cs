using UnityEngine;

[System.Serializable]
public class CharacterMotor : MonoBehaviour {

	// Set by Boost and GravityJump; these are the values they restore.
	public static float acceleration1 = 10.0f;
	public static float gravity1 = 150.0f;

	private CharacterController controller;
	private float speed;
	private float fallSpeed;

	public virtual void Start () {
		controller = GetComponent<CharacterController>();
		acceleration1 = 10.0f;
		gravity1 = 150.0f;
	}

	public virtual void FixedUpdate () {
		// Forward speed grows by acceleration1 a second; off the ground the fall speed grows by gravity1.
		speed += acceleration1 * Time.deltaTime;
		fallSpeed += gravity1 * Time.deltaTime;
		controller.Move(new Vector3(0.0f, -fallSpeed, speed) * Time.deltaTime);
		if (controller.isGrounded) fallSpeed = 0;
	}

}
