// The start: builds the scene, prints its state, then plays one typed command a line (see README.md).
using System;

var scene = new Scene();
Console.WriteLine(scene.State());
// Ends at end of input, when ReadLine gives null.
for (string line; (line = Console.ReadLine()) != null;)
{
    Console.WriteLine(scene.Run(line));
}
