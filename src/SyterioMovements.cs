/*
 * Moves a 2D character from the Horizontal and Vertical input axes on every physics step. It faces
 * the character by snapping its rotation to the direction being held.
 */
using UnityEngine;

public class SyterioMovements : MonoBehaviour {

	 Rigidbody2D rigidBody;
	Animator personaje;

	public float Movement = 1;
	// Use this for initialization
	void Start ()
	{
		
		rigidBody = GetComponent<Rigidbody2D>();
	}
	
	void FixedUpdate() {  /*Solo se mueve con teclas*/

	Moves();

	}
	void Moves()
	{
		
// Velocity is the raw axis pair scaled by Movement, so releasing the keys brings the body to a
// stop.
rigidBody.velocity = new Vector2((Input.GetAxis("Horizontal")), (Input.GetAxis("Vertical")))*Movement;

	if(Input.GetAxis("Horizontal") == 1)
		{
			
		Debug.Log("Está a la derecha");
		transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		}
		else if(Input.GetAxis("Horizontal") == -1)
		{
			Debug.Log("Está a la izquierda");
			transform.rotation = Quaternion.Euler(new Vector3(0, 180,0));
		}
		else
		{
			Debug.Log("Está quieto.");
		}

		// The vertical check runs last, so when both axes are at full deflection the up or down
		// facing wins.
		if (Input.GetAxis("Vertical") == 1)
		{
			
			Debug.Log("Está arriba");
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, 90));
		}
		else if (Input.GetAxis("Vertical") == -1)
		{
			Debug.Log("Está abajo");
			transform.rotation = Quaternion.Euler(new Vector3(0, 0, -90));
			
		}
		else
		{
			Debug.Log("Está quieto.");
		}
	}	

}
