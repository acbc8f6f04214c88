using UnityEngine;

public class SpaceBarIntro : MonoBehaviour {

	public int scene;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// GetKeyDown is true only on the press frame, so each press loads once.
		if(Input.GetKeyDown(KeyCode.Space)){

			Application.LoadLevel(scene);
		}
	}
}
