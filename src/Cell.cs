/*
 * Turns a maze tile a quarter turn about its z axis when clicked, using a DOTween tween, and
 * reports whether the tile has come back to its upright angle.
 */
using UnityEngine;
using DG.Tweening;

public class Cell : MonoBehaviour
{
	private bool rotating;
	private BoxCollider2D boxCollider;
	public float rotationZeroThreshold = 8f;
	public AudioSource audio;

	public BoxCollider2D BoxCollider {
		get {
			if (boxCollider == null) {
				foreach (BoxCollider2D bc in GetComponents<BoxCollider2D>()) {
					if (bc.isTrigger) {
						boxCollider = bc;
						break;
					}
				}
			}
			return boxCollider;
		}
	}

	public bool CellRight ()
	{
		// Euler z lies in 0–360, so with a threshold of 8 the tile counts as right for z below 8
		// or above 352.
		return transform.eulerAngles.z < rotationZeroThreshold || transform.eulerAngles.z > 360 - rotationZeroThreshold;
	}
	
	void OnMouseDown ()
	{
		if (!rotating && !GameManager.Instance.FinishedRotating()) {
			rotating = true;
			audio.Play();
			transform.DOLocalRotate(new Vector3(0,0, -90), 0.5f, RotateMode.LocalAxisAdd). OnComplete(() => rotating = false);
			Debug.Log("ROTADO");
		}
	}
}
