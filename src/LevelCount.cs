using UnityEngine;

public class LevelCount : MonoBehaviour {

	public int levelNum;
	// Use this for initialization
	void Awake () {
		levelNum=1;
		// Kept across scene loads, and levelNum is set to 1 on every Awake.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
