/*
 * Stretches a two-point line between two transforms and refreshes both ends every frame, so the
 * line follows them as they move.
 */
using UnityEngine;

public class LinePositions : MonoBehaviour
{
    public LineRenderer Linia;
    public Transform pozycja1;
    public Transform pozycja2;

    void Start()
    {
        Linia.positionCount = 2;
    }

    // Update is called once per frame
    void Update()
    {
        Linia.SetPosition(0,pozycja1.position);
        Linia.SetPosition(1,pozycja2.position);
    }
}
