// The engine's part of the game: builds the scene in code as the editor would have saved it,
// and turns typed commands into frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using TMPro;
using UnityEngine;

/// <summary>
/// Every component sits on its own GameObject in the objects list, and Awake, Start and Update go
/// over that list in creation order, so a component made earlier gets each message first.
/// </summary>
public class Scene
{
    /// <summary>
    /// Seconds that each Frame moves the tweens on; a typed letter takes a press frame and a
    /// release frame, so 0.2 s passes per letter.
    /// </summary>
    private const float FrameTime = 0.1f;
    /// <summary>
    /// Each pair is two plugs, sides 0 and 1, joined by one cable, so 20 plugs and 10 cables are
    /// built.
    /// </summary>
    private const int CablePairs = 10;
    public readonly EnigmaController enigma;
    public readonly List<Button> keys = new();
    public readonly List<RotorScript> rotors = new();
    public readonly List<TextMeshProUGUI> rotorPositions = new();
    public readonly List<WtyczkaKontroler> plugs = new();
    public readonly List<LinePositions> cables = new();
    public readonly TextMeshProUGUI wynik = new(), zapisanyTekst = new();
    private readonly List<GameObject> objects = new();
    private readonly WtyczkaEnabler enabler;

    public Scene()
    {
        enigma = Add<EnigmaController>();
        Set(enigma, "Wynik", wynik);
        Set(enigma, "ZapisanyTekst", zapisanyTekst);
        Set(enigma, "keys", keys);
        enigma.iloscParWtyczek = CablePairs;
        // Key i gets KeyCode A+i, letter A+i and its own lamp and socket objects; sockets lie on a
        // 2 by 13 grid, so key 14 (O) has its socket at (0 1 1).
        for (int i = 0; i < 26; i++)
        {
            var key = Add<Button>();
            key.key = KeyCode.A + i;
            key.indexOfLetter = i;
            key.letter = (char)('A' + i);
            key.yMove = -0.2f;
            key.EnigmaControllerReference = enigma;
            key.transform.position = new Vector3(i, 0, 0);
            key.TurnOnLightReference = Add<TurnOnLight>();
            key.TurnOnLightReference.lightBall = key.TurnOnLightReference.gameObject.AddComponent<Light>();
            key.TurnOnLightReference.lightIntensity = 1;
            key.GniazdoKontrolerReference = Add<GniazdoKontroler>();
            key.GniazdoKontrolerReference.gameObject.tag = "Gnizado";
            key.GniazdoKontrolerReference.gameObject.AddComponent<Collider>();
            key.GniazdoKontrolerReference.transform.position = new Vector3(0, i / 13, i % 13);
            keys.Add(key);
        }
        // The signal enters rotor III first.
        foreach (var name in new[] { "III", "II", "I" })
        {
            // Rotor adds a position text for each of these, so rotorPositions lines up with rotors
            // as III, II, I.
            rotors.Add(Rotor("Rotor" + name + ".txt"));
        }
        enigma.ListaRotorów = rotors;
        enigma.BebenUKW = Rotor("UKW-B.txt");
        // Plugs come in pairs: p=6 and p=7 both get index 3, sides 0 and 1, at y = -1 - 3 = -4,
        // and the cable is built only on the odd p, once both of its plugs exist.
        for (int p = 0; p < 2 * CablePairs; p++)
        {
            var plug = Add<WtyczkaKontroler>();
            plug.indexWtyczki = p / 2;
            plug.stronaWtyczki = (WtyczkaKontroler.wtyczkaSide)(p % 2);
            plug.EnigmaControllerReference = enigma;
            plug.transform.position = new Vector3(-1.424f, -1 - p / 2, p % 2);
            plugs.Add(plug);
            if (p % 2 == 0) continue;
            var cable = Add<LinePositions>();
            cable.Linia = cable.gameObject.AddComponent<LineRenderer>();
            cable.pozycja1 = plugs[p - 1].transform;
            cable.pozycja2 = plug.transform;
            cables.Add(cable);
        }
        enabler = Add<WtyczkaEnabler>();
        enabler.ListaWtyczek = plugs;
        // Every object gets Awake before any gets Start, and both run only after all the fields
        // above are set.
        foreach (var o in objects) o.SendMessage("Awake");
        foreach (var o in objects) o.SendMessage("Start");
    }

    private GameObject New()
    {
        var o = new GameObject();
        objects.Add(o);
        return o;
    }

    /// <summary>
    /// The new GameObject is put in objects, so the component receives Awake, Start and every
    /// Update.
    /// </summary>
    private T Add<T>() where T : Component, new() => New().AddComponent<T>();

    // Sets a serialized field, private or not, as Unity's scene loader does.
    private static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            .SetValue(target, value);

    /// <summary>
    /// A file name starting with UKW gives the reflector, which returns before any UI is made; any
    /// other rotor gets a RotorUI, a position text and four model transforms.
    /// </summary>
    private RotorScript Rotor(string file)
    {
        var rotor = Add<RotorScript>();
        Set(rotor, "NazwaPliku", file);
        Set(rotor, "EnigmaControllerReference", enigma);
        if (file.StartsWith("UKW")) return rotor;
        var ui = rotor.RotorUIReference = rotor.gameObject.AddComponent<RotorUI>();
        Set(ui, "RotorScriptReference", rotor);
        rotorPositions.Add(new TextMeshProUGUI());
        Set(ui, "positionValue", rotorPositions.Last());
        foreach (var part in new[] { "RotorModel", "GearModel", "ButtonUP", "ButtonDown" })
        {
            // Each of the four parts gets a fresh transform starting 0.03 along local z.
            var model = New().transform;
            model.localPosition = new Vector3(0, 0, 0.03f);
            Set(ui, part, model);
        }
        return rotor;
    }

    /// <summary>
    /// Update goes to every object, then all tweens step by FrameTime, then the key state is
    /// cleared so a press or release is seen by exactly one Update.
    /// </summary>
    public void Frame()
    {
        foreach (var o in objects) o.SendMessage("Update");
        DOTween.Update(FrameTime);
        Input.keyDown = Input.keyUp = null;
    }

    // A plug dragged by the mouse onto a socket, or out of its socket when socket is null.
    private void Drag(WtyczkaKontroler plug, GniazdoKontroler socket)
    {
        // The socket is read before any message, because unplugging must name the socket the plug
        // leaves.
        var from = plug.wpieteGniazdo;
        // The press must land on the plug; the camera here maps screen points to the same world
        // points.
        Input.mousePosition = plug.transform.position;
        plug.gameObject.SendMessage("OnMouseDown");
        if (socket != null)
        {
            Input.mousePosition = socket.transform.position;
            plug.gameObject.SendMessage("OnMouseDrag");
            // With no physics, the trigger message carrying the socket's collider stands in for
            // the plug touching the socket.
            plug.gameObject.SendMessage("OnTriggerEnter", socket.GetComponent<Collider>());
        }
        else if (from != null)
        {
            // A plug that is in no socket and gets no target receives only the press and the
            // release.
            plug.gameObject.SendMessage("OnTriggerExit", from.GetComponent<Collider>());
        }
        plug.gameObject.SendMessage("OnMouseUp");
    }

    /// <summary>
    /// Keyword commands act, then take one frame; any other text is typed letter by letter with two
    /// frames each, other characters dropped, so an empty line runs no frame. A missing word or
    /// index out of range throws; "plug 3 q" drags plug 3 to the socket of Q, key 16.
    /// </summary>
    public string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "up": rotors[int.Parse(words[1])].RotorUIReference.HigherNumber(); break;
            case "down": rotors[int.Parse(words[1])].RotorUIReference.LowerNumber(); break;
            case "plug": Drag(plugs[int.Parse(words[1])], keys[char.ToUpper(words[2][0]) - 'A'].GniazdoKontrolerReference); break;
            case "unplug": Drag(plugs[int.Parse(words[1])], null); break;
            case "plugs": enabler.UruchomWtyczki(words[1] == "on"); break;
            case "save": enigma.saveCryptedMessage(); break;
            case "clear": enigma.clearCryptedMessage(); break;
            default:
                foreach (char letter in command.ToUpperInvariant().Where(c => c >= 'A' && c <= 'Z'))
                {
                    Input.keyDown = KeyCode.A + (letter - 'A');
                    Frame();
                    Input.keyUp = KeyCode.A + (letter - 'A');
                    Frame();
                }
                return State();
        }
        Frame();
        return State();
    }

    public string State()
    {
        // Invariant culture and at most three decimals: -1.424 prints as -1.424 and 0 as 0.
        static string At(Vector3 v) => FormattableString.Invariant($"({v.x:0.###} {v.y:0.###} {v.z:0.###})");
        // A lamp counts as lit while its intensity is above zero, which includes a lamp still
        // fading.
        var lit = keys.Where(k => k.TurnOnLightReference.lightBall.intensity > 0).Select(k => k.letter);
        // Cable i joins plugs 2i and 2i+1 and is listed only while at least one of them is in a
        // socket.
        var lines = cables.Select((c, i) => plugs[2 * i].wpieteGniazdo == null && plugs[2 * i + 1].wpieteGniazdo == null
            ? null : $"{i}:{At(c.Linia.GetPosition(0))}-{At(c.Linia.GetPosition(1))}");
        return $"rotors {string.Join(" ", rotorPositions.Select(t => t.text))} | out {wynik.text} | saved {zapisanyTekst.text}"
            + $" | lit {string.Concat(lit)} | cables {string.Join(" ", lines.Where(l => l != null))}";
    }
}
