/*
 * Holds at most one plug, reported by isPlugged, and shifts a plug's x by a fixed 1.424 when it is
 * plugged in and back again when it is pulled out.
 */
using UnityEngine;

public class GniazdoKontroler : MonoBehaviour
{
    public WtyczkaKontroler pluggedPlug;
    public Button ButtonReference;
  
    public void plugIn(WtyczkaKontroler plug)
    {
        pluggedPlug = plug;
        plug.wpieteGniazdo = this;
        var newPlugPosition = transform.position;
        
        // The plug takes the socket's y and z, but x is shifted from the plug's own x, and plugOut
        // undoes that shift by subtracting the same amount.
        newPlugPosition.x = plug.transform.position.x + 1.424f;
        plug.transform.position = newPlugPosition;
    }
    public void plugOut(WtyczkaKontroler plug)
    {
        pluggedPlug = null;
        plug.wpieteGniazdo = null;
        var newPlugPosition = plug.transform.position;
        
        newPlugPosition.x = newPlugPosition.x - 1.424f;
        plug.transform.position = newPlugPosition;
    }

    public bool isPlugged()
    {
        return pluggedPlug != null;
    }
    
}
