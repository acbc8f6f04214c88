/*
 * Gathers the tile cells under this level and scrambles each one by a random number of quarter
 * turns at start. It reports when all of them are upright again, and reports a win once when a
 * Player enters its trigger.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
	private Cell[] cells;
	public Transform spawnPosition;
	public int number = 1;
    public float timeForRotation = 10f;
	public float timeForLearningMaze = 10f;
    private bool won;
    
    public Cell[] Cells {
        get {

            if (cells == null) {
                cells = GetComponentsInChildren<Cell>();
            }

            return cells;
        }
    }
   
    void Start()
    {
        foreach (Cell c in Cells) {
            // Integer Random.Range excludes the top value, so each cell gets 0 to 3 quarter turns
            // (0, 90, 180 or 270 degrees) about its trigger centre.
            c.transform.RotateAround(c.BoxCollider.bounds.center, Vector3.forward, Random.Range(0, 4) * 90);
        }
    }

    public bool AllCellsRight()
    {
        foreach (Cell c in Cells) {
            if (!c.CellRight()) {
                return false;
            }
        }

        return true;
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (!won && other.CompareTag("Player")) {
            won = true;
            GameManager.Instance.OnPlayerWon();
        }
    }
}
