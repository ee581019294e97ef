/*
 * Drives one rotor from its up and down buttons. Each step rotates the rotor's wiring, moves its
 * position counter with wraparound, and tweens the rotor and gear models to match, while the
 * pressed button dips and returns. The controller also calls HigherNumber to step rotors
 * automatically.
 */
using DG.Tweening;
using TMPro;
using UnityEngine;

public class RotorUI : MonoBehaviour
{
    [SerializeField]
    private RotorScript RotorScriptReference;
    
    [SerializeField]
    private TextMeshProUGUI positionValue;

    [SerializeField]
    private Transform RotorModel;
    [SerializeField]
    private Transform GearModel;
    
    [SerializeField]
    private Transform ButtonUP;
    
    [SerializeField]
    private Transform ButtonDown;

    private float ButtonHeightZ;

    private Tween RotateTween;
    private Tween RotateGearTween;

    private float RotateValue;
    
    void Start()
    {
        ButtonHeightZ = ButtonUP.localPosition.z;
        // There are 26 positions of about 13.85 degrees each, so position 3 is about 41.5 degrees.
        RotateValue = 360f / 26f;

        UpdateUI();
    }

    void UpdateUI()
    {
        positionValue.text = RotorScriptReference.GetRotorPosition().ToString();
    }
    
    public void LowerNumber()
    {
        // Killing the running tweens lets a quick second step start from the current angle instead
        // of competing with the old target.
        RotateGearTween.Kill();
        RotateTween.Kill();
        
        RotorScriptReference.RotorPositionDown();

        int newPosition = RotorScriptReference.GetRotorPosition() -1 ;
        
        int positionUI = RotorScriptReference.SetRotorPosition(newPosition); 
        
        Vector3 newRotorAngle = RotorModel.transform.localEulerAngles;
        // The target angle is absolute and comes from the wrapped position, so stepping from 0
        // down to 25 targets about 346 degrees.
        newRotorAngle.y = positionUI * RotateValue;

        RotateTween = RotorModel.DOLocalRotate(newRotorAngle, 0.3f);
        
        Vector3 newGearAngle = GearModel.transform.localEulerAngles;
        newGearAngle.y = positionUI * RotateValue;

        RotateGearTween = GearModel.DOLocalRotate(newGearAngle, 0.3f);

        // Dips the button to local z 0.015 and then back to the height recorded in Start.
        ButtonDown.transform.DOLocalMoveZ(0.015f, 0.1f).SetEase(Ease.InCubic)
            .OnComplete(() =>
            {
                ButtonDown.transform.DOLocalMoveZ(ButtonHeightZ, 0.1f).SetEase(Ease.InCubic);
            });

        UpdateUI();
    }

    public void HigherNumber()
    {
        RotateGearTween.Kill();
        RotateTween.Kill();
        
        RotorScriptReference.RotorPositionUP();

        // The wiring has just been rotated one entry, and the counter moves one notch here, so the
        // two stay in step.
        int newPosition = RotorScriptReference.GetRotorPosition() + 1;
        
        int positionUI = RotorScriptReference.SetRotorPosition(newPosition);
        
        
        Vector3 newRotorAngle = RotorModel.transform.localEulerAngles;
        newRotorAngle.y = positionUI * RotateValue;

        RotateTween = RotorModel.DOLocalRotate(newRotorAngle, 0.3f);
        
        Vector3 newGearAngle = GearModel.transform.localEulerAngles;
        newGearAngle.y = positionUI * RotateValue;

        RotateGearTween = GearModel.DOLocalRotate(newGearAngle, 0.3f);

        ButtonUP.transform.DOLocalMoveZ(0.015f, 0.1f).SetEase(Ease.InCubic)
            .OnComplete(() =>
            {
                ButtonUP.transform.DOLocalMoveZ(ButtonHeightZ, 0.1f).SetEase(Ease.InCubic);
            });

        UpdateUI();
    }
}
