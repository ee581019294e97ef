/*
 * Holds one rotor's wiring as an ordered list of (x, y) pairs loaded from a streaming-assets text
 * file, plus a position counter kept within 0 to 25. Stepping rotates the list by one entry, and
 * RotorUI then sets the counter through SetRotorPosition. The controller pushes indices through
 * the wiring forward and backward, and the reflector instance uses the same list for its single
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class RotorScript : MonoBehaviour
{
    public int RotorPostion;
    private Vector2Int RotorPositionLimits = new Vector2Int(0,25);
    private int wejsciowa;
    private int wirnikowa;

    [SerializeField]
    private EnigmaController EnigmaControllerReference;
    
    [SerializeField]
    private List<Vector2Int> PrzepieciaRotora;
    
    [SerializeField]
    private string NazwaPliku;
    
    private Vector2Int test;
    private Vector2Int testback;
    
    public RotorUI RotorUIReference;

    void Start()
    {
        wlozRotorDoSlotu();
    }

    public void wlozRotorDoSlotu()
    {
        PrzepieciaRotora = new List<Vector2Int>();
        // Each line holds two comma-separated integers, such as 3, 17. A missing file leaves the
        // list empty.
        var filePath = Application.streamingAssetsPath + "/" + NazwaPliku;
        
        if (System.IO.File.Exists(filePath))
        {
            var lines = System.IO.File.ReadAllLines(filePath);
            foreach (var line in lines)
            {
                var parts = line.Split(",".ToCharArray());
                var newValue = new Vector2Int(int.Parse(parts[0].Trim()),int.Parse(parts[1].Trim()));
                PrzepieciaRotora.Add(newValue);
            }
        }
    }

    public void RotorPositionDown()
    {
        // Moves the last pair to the front, the inverse of RotorPositionUP.
        Vector2Int lastPlug = PrzepieciaRotora.Last();
        PrzepieciaRotora.RemoveAt(PrzepieciaRotora.Count-1);
        PrzepieciaRotora.Insert(0, lastPlug);
    }
    
    public void RotorPositionUP()
    {
        Vector2Int firstPlug = PrzepieciaRotora.First();
        PrzepieciaRotora.RemoveAt(0);
        // Inserting at Count appends, so the first pair moves to the end.
        PrzepieciaRotora.Insert(PrzepieciaRotora.Count, firstPlug);
    }

    public IndexyIWartosci zmielLiczbeWRotorze(IndexyIWartosci value, bool czyDoPrzodu)
    {
        // Forward reads y at the incoming index and finds the entry whose x matches it, and
        // backward reads x and matches on y. For example, with pairs (0,3),(1,0),(2,1),(3,2),
        // going forward from 0 reads 3 and returns index 3 with value 3.
        if (czyDoPrzodu)
        {
            var WartoscPodIndexem = PrzepieciaRotora[value.index].y;
            return new IndexyIWartosci(PrzepieciaRotora.FindIndex(values => values.x == WartoscPodIndexem),
                WartoscPodIndexem);
        }
        else
        {
            var WartoscPodIndexem = PrzepieciaRotora[value.index].x;
            return new IndexyIWartosci(PrzepieciaRotora.FindIndex(values => values.y == WartoscPodIndexem),
                WartoscPodIndexem);
        }
    }

    public IndexyIWartosci zmielLiczbeWBebnie(IndexyIWartosci value)
    {
        
        // Reads y at the index, finds the pair whose x equals it, and returns that pair's index
        // together with its y.
        var WartoscPodIndexem = PrzepieciaRotora[value.index].y;
        var index = PrzepieciaRotora.FindIndex(values => values.x == WartoscPodIndexem);
        var pozycja = PrzepieciaRotora[index].y;
        
        return new IndexyIWartosci(index, pozycja);
    }

    public int SetRotorPosition(int position)
    {
        // The position wraps around: 26 becomes 0 and -1 becomes 25.
        if (position > RotorPositionLimits.y)
        {
            position = RotorPositionLimits.x;
        }
        else if (position < RotorPositionLimits.x)
        {
            position = RotorPositionLimits.y;
        }

        RotorPostion = position;

        return position;
    }
    
     public int GetRotorPosition()
    {
        return RotorPostion;
    }
}
