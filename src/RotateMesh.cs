/*
 * Logs a fixed debug message whenever the object's collider is clicked.
 */
using UnityEngine;

public class RotateMesh : MonoBehaviour {
	private bool rotating;

	void OnMouseDown () {
		Debug.Log ("adfasd");
	}
}
