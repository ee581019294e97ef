/*
 * Animates one keyboard key: pressing its assigned key sinks it by yMove and reports its letter
 * index to the controller, and releasing raises it again. At start it registers itself with its
 * socket so a plug dropped there can read the letter index.
 */
using DG.Tweening;
using UnityEngine;

public class Button : MonoBehaviour
{
    public KeyCode key;
    public float yMove;
    private float basePositionY;
    private float pressPositionY;
    public int indexOfLetter;
    public char letter;
    public EnigmaController EnigmaControllerReference;
    public TurnOnLight TurnOnLightReference;
    public GniazdoKontroler GniazdoKontrolerReference;
    
    // Start is called before the first frame update
    void Start()
    {
        GniazdoKontrolerReference.ButtonReference = this;
        basePositionY = transform.position.y;
        // The pressed height is an offset from the starting height, so a negative yMove moves the
        // key down.
        pressPositionY = basePositionY + yMove;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(key))
        {
            press();
            EnigmaControllerReference.pressedLetter(indexOfLetter);
        }
        else if (Input.GetKeyUp(key))
        {
            lower();
        }
    }
    
    private void press()
    {
        transform.DOMoveY(pressPositionY, 0.2f)
            .SetEase(Ease.InCubic);
    }

    private void lower()
    {
        transform.DOMoveY(basePositionY, 0.2f)
            .SetEase(Ease.InCubic);
    }
}
