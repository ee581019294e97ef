/*
 * Drives a new Scene through text commands and checks the enciphered output, rotor texts, lamps,
 * key movement, plugboard and cable lines. Play builds a fresh scene for each case and runs the
 * commands in order, so cases share only the static Input and tween state. Field reads private
 * fields by reflection.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class: Input and the tweens are static, so the tests must not run in parallel.
public class EnigmaTests
{
    private static Scene Play(params string[] commands)
    {
        var scene = new Scene();
        foreach (var command in commands) scene.Run(command);
        return scene;
    }

    /// <summary>
    /// Only non-public instance fields are found; a public or missing name makes GetField return
    /// null and the read throws.
    /// </summary>
    private static T Field<T>(object target, string name) =>
        (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);

    private static string Rotors(Scene scene) => string.Join(" ", scene.rotorPositions.Select(t => t.text));

    [Fact]
    public void TypingEnciphersLightsTheLampMovesTheKeyAndStepsTheFirstRotor()
    {
        // Five presses step rotor 0 five times; G was the last letter out, so only its lamp is
        // lit.
        var scene = Play("AAAAA");
        Assert.Equal("UBDZG", scene.wynik.text);
        Assert.Equal("5 0 0", Rotors(scene));
        Assert.True(scene.keys['G' - 'A'].TurnOnLightReference.lightBall.intensity > 0);
        Assert.Equal(0, scene.keys[0].TurnOnLightReference.lightBall.intensity);
        // After the release frame the key is still rising, and one more frame brings it back to y
        // 0.
        Assert.True(scene.keys[0].transform.position.y < 0);
        scene.Frame();
        Assert.Equal(0, scene.keys[0].transform.position.y);
        // From the same start, typing the output gives back the input.
        Assert.Equal("AAAAA", Play("UBDZG").wynik.text);
    }

    [Fact]
    public void RotorButtonsTurnTheWiringTheTextAndTheModels()
    {
        // One step up shifts the wiring so A gives B, and one frame later the model has turned two
        // steps, 2 × 360 / 26 degrees.
        var scene = Play("up 0", "A");
        Assert.Equal("B", scene.wynik.text);
        scene.Frame();
        var model = Field<Transform>(scene.rotors[0].RotorUIReference, "RotorModel");
        Assert.Equal(2 * 360f / 26f, model.localEulerAngles.y, 3);
        // Down from 0 wraps to 25, and 26 steps up wrap back to 0.
        Assert.Equal("25 0 0", Rotors(Play("down 0")));
        Assert.Equal("U", Play("down 0", "up 0", "A").wynik.text);
        Assert.Equal("0 0 0", Rotors(Play(Enumerable.Repeat("up 0", 26).ToArray())));
    }

    [Fact]
    public void FirstRotorCarriesFromFiveAndSecondFromEleven()
    {
        var fromFive = Enumerable.Repeat("up 0", 5);
        // Rotor 0 at 5 steps to 6 and carries rotor 1 from 0 to 1; with rotor 1 at 11 that carry
        // takes it to 12 and rotor 2 to 1; from 4 there is no carry.
        Assert.Equal("6 1 0", Rotors(Play(fromFive.Append("A").ToArray())));
        Assert.Equal("6 12 1", Rotors(Play(fromFive.Concat(Enumerable.Repeat("up 1", 11)).Append("A").ToArray())));
        Assert.Equal("5 0 0", Rotors(Play(Enumerable.Repeat("up 0", 4).Append("A").ToArray())));
    }

    [Fact]
    public void CableSwapsItsTwoLetters()
    {
        // Plugs 0 and 1 form one cable, so A and B swap; plugs 0 and 2 are on different cables and
        // change nothing.
        Assert.Equal("EBJLC", Play("plugs on", "plug 0 A", "plug 1 B", "AAAAA").wynik.text);
        Assert.Equal("UBDZG", Play("plugs on", "plug 0 A", "plug 2 B", "AAAAA").wynik.text);
    }

    [Fact]
    public void OccupiedSocketRefusesAPlugAndAPlugDraggedOutTakesTheSwapAway()
    {
        // A's socket already holds plug 0, so plug 2 stays free.
        var scene = Play("plugs on", "plug 0 A", "plug 1 B", "plug 2 A");
        Assert.Same(scene.plugs[0], scene.keys[0].GniazdoKontrolerReference.pluggedPlug);
        Assert.Null(scene.plugs[2].wpieteGniazdo);
        scene.Run("unplug 0");
        scene.Run("unplug 1");
        scene.Run("AAAAA");
        Assert.Equal("UBDZG", scene.wynik.text);
    }

    [Fact]
    public void PlugsSwitchedOffCannotBeDragged()
    {
        var scene = Play("plugs on", "plugs off", "plug 0 A", "plug 1 B", "AAAAA");
        Assert.Null(scene.plugs[0].wpieteGniazdo);
        Assert.Equal("UBDZG", scene.wynik.text);
    }

    [Fact]
    public void SaveCopiesTheOutputText()
    {
        Assert.Equal("UBDZG", Play("AAAAA", "save").zapisanyTekst.text);
    }

    [Fact]
    public void ClearEmptiesTheOutputText()
    {
        var scene = Play("AAAAA", "clear");
        Assert.Equal("", scene.wynik.text);
        scene.Run("A");
        Assert.Single(scene.wynik.text);
    }

    [Fact]
    public void CableLineFollowsItsPlugs()
    {
        // Cable 0 runs from socket A at (0 0 0) to plug 1, still where it was built, at (-1.424 -1
        // 1).
        Assert.EndsWith("cables 0:(0 0 0)-(-1.424 -1 1)", Play("plugs on", "plug 0 A").State());
    }

    [Fact]
    public void RotorsAndReflectorReadTheirWiringAtStart()
    {
        var scene = new Scene();
        foreach (var rotor in scene.rotors.Append(scene.enigma.BebenUKW))
        {
            var wiring = Field<List<Vector2Int>>(rotor, "PrzepieciaRotora");
            // The y values of each wiring are each number from 0 to 25 exactly once.
            Assert.Equal(Enumerable.Range(0, 26), wiring.Select(w => w.y).Order());
        }
    }
}
