/*
 * Fills a grid of rows by columns with child platforms when the scene starts, using the falling
 * prefab where the puzzle entry is true and the killing prefab where it is false.
 */
using UnityEngine;

public class GuessPuzzle : MonoBehaviour
{
    public GameObject fallingPlatform;
    public GameObject killingPlatform;
    public float spacing;
    public int rows;
    public int columns;
    public bool[] puzzle;
    

    // Use this for initialization
    public void Start()
    {
        SpawnPuzzle();
    }

    void SpawnPuzzle()
    {
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < columns; j++)
            {
                // Cells map to the array in row order; break leaves only the inner loop, so later
                // rows stop at once too. With 2 rows, 3 columns and 4 entries, cells (1,1) and
                // (1,2) stay empty.
                if ((i * columns + j) >= puzzle.Length)
                {
                    break;
                }

                GameObject platform = (puzzle[i * columns + j]) ? (GameObject)Instantiate(fallingPlatform) : (GameObject)Instantiate(killingPlatform);
                // Rows step along x and columns along z: with spacing 2, cell (1,2) sits at +2 x
                // and +4 z.
                platform.transform.position = new Vector3(transform.position.x + (i * spacing), transform.position.y, transform.position.z + (j * spacing));
                platform.transform.parent = transform;
            }
        }


    }
}
