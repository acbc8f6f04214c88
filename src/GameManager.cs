/*
 * Keeps one scene-wide manager, found on demand. It counts down the current level's rotation time
 * every frame and loads scene index 8 if that time runs out. Once every cell is right, it switches
 * to a memory countdown that ticks once per second and then loads nextScene. Cells call
 * FinishedRotating to learn whether clicks are still allowed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
	private static GameManager instance;
	public int nextScene;
	public Text timeRemainingLabel;
	public Text remainingTimeText;
	public GameObject playerPrefab;
	
	
	public static GameManager Instance {
		get {
			// Caches the first GameManager found in the scene on first access.
			if (instance == null) {
				instance = FindObjectOfType<GameManager>();
			}
			
			return instance;
		}
	}



	private GameObject player;
	public Level currentLevel;
	
	private float remainingTime;

	void Start(){
		remainingTime = currentLevel.timeForRotation;
	}
	
	void Update ()
	{
		if (currentLevel != null) {
			remainingTime -= Time.deltaTime;
			if (remainingTime < 0) {
				OnPlayerLost();
			}
			remainingTimeText.text = Mathf.RoundToInt(remainingTime) + " s";

			if (currentLevel.AllCellsRight()) {
				StartCoroutine(MazeLearning(currentLevel.timeForLearningMaze));
				// Clearing currentLevel stops the per-frame countdown and keeps the coroutine from
				// starting again on later frames.
				currentLevel = null;
			}
		}
	}
	
	IEnumerator MazeLearning(float time) {
		timeRemainingLabel.text = "Memory";
		remainingTime = time;
		while (remainingTime > 0) {
			// Counts whole seconds, one per WaitForSeconds(1). A time of 10 shows 9 down to 0 and
			// then loads the next scene.
			remainingTime--;
			remainingTimeText.text = Mathf.RoundToInt(remainingTime) + " s";
			yield return new WaitForSeconds(1);
		}
		
		Application.LoadLevel(nextScene);
	}

	public bool FinishedRotating ()
	{
		return player != null;
	}

	
	public void Init(int level) {
		if (player != null) {
			Destroy(player);
		}
			
		if (currentLevel != null) {
			Destroy(currentLevel.gameObject);
		}
	}
	
	public void OnPlayerLost() {
		Debug.Log("PLAYER LOST");
		Application.LoadLevel(8);
	}

	public void OnPlayerWon ()
	{
		
		Debug.Log("PLAYER WON LEVEL");
	}
}
