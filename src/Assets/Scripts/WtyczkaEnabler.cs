/*
 * Turns dragging on or off for every plug in its list at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class WtyczkaEnabler : MonoBehaviour
{
    public List<WtyczkaKontroler> ListaWtyczek;

    public void UruchomWtyczki(bool value)
    {
        foreach (WtyczkaKontroler Wtyczka in ListaWtyczek)
        {
            Wtyczka.wlaczWtyczke(value);
        }
    }
}
