/*
 * Gives the 3D maze the same tile behaviour. A click turns the tile 90 degrees about the world
 * down axis through the centre of its trigger collider, spread over half a second by a coroutine.
 * CellRight checks the y angle instead of z.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Cell3d : MonoBehaviour
{
    private bool rotating;
    private BoxCollider boxCollider;
    public float rotationZeroThreshold = 8f;

    public BoxCollider BoxCollider {
        get {
            if (boxCollider == null) {
                foreach (BoxCollider bc in GetComponents<BoxCollider>()) {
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
        return transform.eulerAngles.y < rotationZeroThreshold || transform.eulerAngles.y > 360 - rotationZeroThreshold;
    }

    void OnMouseDown ()
    {
        if (!rotating && !GameManager.Instance.FinishedRotating()) {
            rotating = true;

            StartCoroutine (RotateObject (BoxCollider.bounds.center, Vector3.down, 90, 0.5f));
            Debug.Log ("ROTADO");
        }
    }

    IEnumerator RotateObject (Vector3 point, Vector3 axis, float amount, float rotateTime)
    {
        float step = 0f;
        // rate turns frame time into progress: with rotateTime 0.5, every second of frames adds 2
        // to step, so the turn ends after about half a second.
        float rate = 1f / rotateTime;
        float smoothStep = 0;
        float lastStep = 0;

        while (step < 1) {
            step += Time.deltaTime * rate;
            smoothStep = Mathf.SmoothStep (0f, 1f, step);

            // Each frame rotates only by how much the eased fraction grew. The per-frame turns add
            // up to amount times the latest eased value, which gives a slow start and a slow stop.
            transform.RotateAround (point, axis, amount * (smoothStep - lastStep));

            lastStep = smoothStep;
            yield return true;
        }

        // The rotating flag is cleared only here, once step has reached 1.
        if (step >= 1) {
            transform.RotateAround (point, axis, amount * (1 - lastStep));
            rotating = false;
        }
    }
}
