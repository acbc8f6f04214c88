/*
 * Counts timeforMaze down by frame time, shows it rounded to whole seconds, and loads scene index
 * 8 once it drops below zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeManager3d : MonoBehaviour {

		public float timeforMaze;
		public Text timeRemainingText;

		void Start () {

		}

		void Update () {

		timeforMaze -= Time.deltaTime;

			if(timeforMaze < 0){

			OnPlayerLost();
			}
				timeRemainingText.text = Mathf.RoundToInt(timeforMaze) + " s";
		}

			void OnPlayerLost() {
				
					Application.LoadLevel(8);
		}
}
