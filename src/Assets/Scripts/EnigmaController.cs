/*
 * Encrypts one letter per key press. The letter index is swapped through the plug pairs, passed
 * forward through each rotor, through the reflector, back through the rotors in reverse order, and
 * swapped through the plugs again. The resulting index picks the lamp to light and the letter
 * appended to the shown text. Only after that do the rotors step. Plugs write their pairs into
 * plugData.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class EnigmaController : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI Wynik;

    [SerializeField]
    private TextMeshProUGUI ZapisanyTekst;

    [SerializeField] private List<Button> keys;

    private Dictionary<int, Button> buttonsDictionary;
    
    public Vector2Int[] plugData;

    public int iloscParWtyczek;

    public List<RotorScript> ListaRotorów;
    public RotorScript BebenUKW;

    public string szyfr;

    /// <summary>
    /// The first rotor steps on every press. The second steps only when the first was at 5 before
    /// this step, and the third only when the second was also at 11.
    /// </summary>
    public void automaticallyMoveRotorPosition()
    {
       int firstRotorPosition = ListaRotorów[0].RotorPostion;
       ListaRotorów[0].RotorUIReference.HigherNumber();
       
       if (firstRotorPosition == 5)
       {
           int secondRotorPosition = ListaRotorów[1].RotorPostion;
           ListaRotorów[1].RotorUIReference.HigherNumber();
           if (secondRotorPosition == 11)
           {
               ListaRotorów[2].RotorUIReference.HigherNumber();
           }
       }
        
    }

    public void Awake()
    {
        // The array is sized from the pair count, and each plug then writes -1 into its own side
        // at its Start.
        plugData = new Vector2Int[iloscParWtyczek];
        
        buttonsDictionary = new();
        
        foreach (Button button in keys)
        {
            // A duplicate letter index keeps the later key.
            buttonsDictionary[button.indexOfLetter] = button;
        }
       
    }

    public Button GetButtonByIndex(int index)
    {
        if (buttonsDictionary.ContainsKey(index))
        {
            return buttonsDictionary[index];
        }

        return null;
    }

    public void updatePlug(int plugIndex,WtyczkaKontroler.wtyczkaSide stronaWtyczki, int buttonIndex)
    {
        Debug.Log(plugIndex+ " " + stronaWtyczki + " " + buttonIndex);
        
        if (stronaWtyczki == WtyczkaKontroler.wtyczkaSide.first)
        {
            plugData[plugIndex].x = buttonIndex;
        } 
        else if(stronaWtyczki == WtyczkaKontroler.wtyczkaSide.second)
        {
            plugData[plugIndex].y = buttonIndex;
        }
    }
    
    public void pressedLetter(int letter)
    {
        int oppositeValue = getOppositeIndex(letter);
        // The rotors read only index, so value just starts out equal to it.
        IndexyIWartosci indexyIWartosci = new(oppositeValue,oppositeValue);
        
        for (var index = 0; index < ListaRotorów.Count; index++)
        {
            var rotor = ListaRotorów[index];
            indexyIWartosci = rotor.zmielLiczbeWRotorze(indexyIWartosci, true);
        }
        indexyIWartosci = BebenUKW.zmielLiczbeWBebnie(indexyIWartosci);

        for (int index = ListaRotorów.Count - 1; index >= 0; index--)
        {
            var rotor = ListaRotorów[index];
            indexyIWartosci = rotor.zmielLiczbeWRotorze(indexyIWartosci, false);
        }
        
        oppositeValue = getOppositeIndex(indexyIWartosci.index);
        
        Button button= GetButtonByIndex(oppositeValue);
        button.TurnOnLightReference.light();
        szyfr += button.letter;

        Wynik.text = szyfr;
        
        // Stepping after encoding means the current letter uses the rotor setting shown before the
        // press.
        automaticallyMoveRotorPosition();
    }

    /// <summary>
    /// The first pair that holds the value and has its other end set wins. With pair (4,9), 4 gives
    /// 9 and 9 gives 4, while (4,-1) or no match returns the value unchanged.
    /// </summary>
    private int getOppositeIndex(int value)
    {
        foreach (Vector2Int plug in plugData)
        {
            if (plug.x == value && plug.y != -1)
            {
                return plug.y;
            }
            
            if (plug.y == value && plug.x != -1)
            {
                return plug.x;
            }
        }

        return value;
    }

    public void saveCryptedMessage()
    {
        ZapisanyTekst.text = Wynik.text;
    }
    
    public void clearCryptedMessage()
    { 
        Wynik.text = "";
        szyfr = "";
    }
}
