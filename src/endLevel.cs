/*
 * Loads the scene goToLevel as soon as any collider enters this object's trigger.
 */
using UnityEngine;

public class endLevel : MonoBehaviour {

	public int goToLevel;

	void Start () {

	}
	
	void Update () {
	
	}

	void OnTriggerEnter(Collider c){

		Application.LoadLevel(goToLevel);
	}
}
