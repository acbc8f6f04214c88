/*
 * 3D twin of Level. It scrambles Cell3d tiles about the down axis through each tile's trigger
 * centre, then checks that every tile's y angle is back near zero.
 */
using UnityEngine;

public class Level3d : MonoBehaviour
{
    private Cell3d[] cells;
    public Transform spawnPosition;
    public int number = 1;
    public float timeForRotation = 10f;
    public float timeForFinishLab = 10;
    /// <summary>
    /// won makes sure the win is reported only on the first Player contact.
    /// </summary>
    private bool won;

    public Cell3d[] Cells {
        get {

            if (cells == null) {
                // Children are looked up once and cached, so cells added later are not included.
                cells = GetComponentsInChildren<Cell3d>();
            }

            return cells;
        }
    }

    void Start()
    {
        foreach (Cell3d c in Cells) {
            c.transform.RotateAround(c.BoxCollider.bounds.center, Vector3.down, Random.Range(0, 4) * 90);
        }
    }

    public bool AllCellsRight()
    {
        foreach (Cell3d c in Cells) {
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
