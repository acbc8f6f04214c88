/*
 * Spins the object endlessly about its z axis at a steady rate, one full turn every 10 seconds.
 */
using UnityEngine;
using DG.Tweening;
public class Vortice : MonoBehaviour {

	// Use this for initialization
	void Start () {
		var tweener = transform.DORotate(new Vector3 (0, 0, 360), 10f, RotateMode.LocalAxisAdd);
		tweener.SetLoops(-1,LoopType.Restart);
		tweener.SetEase (Ease.Linear);
	}

}
