/*
 * Lets a plug be dragged with the mouse and dropped into a socket, keeping the controller's pair
 * for this plug's index and side current. Picking up a plugged plug unplugs it and reports -1.
 * Releasing it while its trigger overlaps a free socket plugs it in and reports that socket's
 * letter index. All mouse and trigger handling is ignored while canDrag is false.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class WtyczkaKontroler : MonoBehaviour
{
    [FormerlySerializedAs("pluggedIN")] public GniazdoKontroler wpieteGniazdo;

    private Vector3 mouseOffset;
    private float koordynaty;
    private Transform momentPodpiecia;

    [SerializeField]
    private bool canDrag;

    public EnigmaController EnigmaControllerReference;

    [Header("Ustawienia Wtyczki")]
    public wtyczkaSide stronaWtyczki;
    public int indexWtyczki;

    [System.Serializable]
    public enum wtyczkaSide
    {
        first,
        second
    }

    void Start()
    {
        // Each side starts as unconnected, so no swap applies until both ends are plugged.
        EnigmaControllerReference.updatePlug(indexWtyczki, stronaWtyczki, -1);
    }

    private Vector3 GetGlobalMousePosition()
    {
        Vector3 position = Input.mousePosition;
        position.z = koordynaty;

        return Camera.main.ScreenToWorldPoint(position);
    }

    private void OnMouseDown()
    {
        if (!canDrag) return;

        if (wpieteGniazdo != null)
        {
            wpieteGniazdo.plugOut(this);
            EnigmaControllerReference.updatePlug(indexWtyczki, stronaWtyczki, -1);
        }

        // Keeps the plug's screen depth so the mouse point converts to world space at the same
        // distance.
        koordynaty = Camera.main.WorldToScreenPoint(gameObject.transform.position).z;

        mouseOffset = gameObject.transform.position - GetGlobalMousePosition();
    }

    private void OnMouseUp()
    {
        if (!canDrag) return;

        // Dropping the plug outside any socket, or on an occupied one, leaves it unplugged where
        // it was released.
        if (momentPodpiecia != null)
        {
            GniazdoKontroler gniazdo = momentPodpiecia.GetComponent<GniazdoKontroler>();

            if (!gniazdo.isPlugged())
            {
                gniazdo.plugIn(this);
                EnigmaControllerReference.updatePlug(indexWtyczki, stronaWtyczki,
                    gniazdo.ButtonReference.indexOfLetter);
            }
        }
    }

    private void OnMouseDrag()
    {
        if (!canDrag) return;

        Vector3 newPosition = GetGlobalMousePosition() + mouseOffset;
        // X is held fixed, so dragging moves the plug only in y and z.
        newPosition.x = transform.position.x;
        transform.position = newPosition;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!canDrag) return;

        if (other.gameObject.CompareTag("Gnizado"))
        {
            momentPodpiecia = other.gameObject.transform;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (!canDrag) return;

        // The recorded socket is cleared only when leaving that same socket, so exiting a
        // different collider keeps it.
        if (momentPodpiecia != null && momentPodpiecia == other.gameObject.transform)
        {
            momentPodpiecia = null;
        }
    }

    public void wlaczWtyczke(bool drag)
    {
        canDrag = drag;
    }
}
