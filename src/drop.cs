using UnityEngine;

/// <summary>
/// Moves the object down 3 units every frame until it hits a trigger.
/// </summary>
public class drop : MonoBehaviour
{
	bool keepDrop;
	
	// Use this for initialization
	void Start ()
	{
		keepDrop = true;
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.position -= new Vector3(0,3,0);
	}
	
	void OnTriggerEnter(Collider c)
	{
		
		// Destroys only this component, so the object stops falling but stays in the scene.
		Destroy(this);
	}
}
