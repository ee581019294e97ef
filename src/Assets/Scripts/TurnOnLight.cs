/*
 * Flashes a lamp: light() raises its intensity to lightIntensity over half a second, then lowers
 * it back to zero over another half second.
 */
using DG.Tweening;
using UnityEngine;

public class TurnOnLight : MonoBehaviour
{
    public KeyCode key;
    public Light lightBall;
    public float lightIntensity;

    private Tween lightTween;
    // Start is called before the first frame update
    void Start()
    {
        lightBall.intensity = 0;
    }
    
    public void light()
    {
        // Stops an earlier rise so that a repeated press restarts the flash.
        lightTween.Kill();

        lightTween = lightBall.DOIntensity(lightIntensity, 0.5f).SetEase(Ease.Flash).OnComplete(() =>
            {
                 lightBall.DOIntensity(0f, 0.5f).SetEase(Ease.Flash);
            });
    }
}
