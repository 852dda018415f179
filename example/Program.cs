// The game's start plays the host's part: it builds the scene and runs a frame of 1/50 s for each
// typed line, then prints the scene.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Invariant culture makes float.Parse read a dot as the decimal mark and makes printed vectors
// come out as the tests expect, such as "<7, 0>", on any machine.
CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;

GameObject Place(string name, float x, float y = 0)
{
    var obj = new GameObject(name);
    obj.transform.position = new Vector2(x, y);
    return obj;
}

CableEnd End(string name, float x)
{
    var obj = Place(name, x);
    obj.AddComponent<Rigidbody2D>();
    obj.AddComponent<Collider2D>();
    return obj.AddComponent<CableEnd>();
}

// The names of these two sprites are what the printout shows as a socket's on or off state.
Sprite on = new() { name = "on" }, off = new() { name = "off" };
Socket MakeSocket(string name, float x)
{
    var obj = Place(name, x);
    obj.AddComponent<Collider2D>();
    obj.AddComponent<SpriteRenderer>();
    var socket = obj.AddComponent<Socket>();
    socket.reference = obj.transform;
    (socket.activeSprite, socket.inactiveSprite) = (on, off);
    return socket;
}

var playerObject = Place("player", 0);
playerObject.AddComponent<DistanceJoint2D>();
var player = playerObject.AddComponent<UsePlayer>();

// Each cable has its ends on opposite sides of the player: cable1a at x 1 and cable1b at x -1,
// then cable2a at 2 and cable2b at -2.
for (int n = 1; n <= 2; n++)
{
    var (a, b) = (End($"cable{n}a", n), End($"cable{n}b", -n));
    (a.other, b.other) = (b, a);
}

var sockets = new[] { MakeSocket("power", 10), MakeSocket("boxIn", 20), MakeSocket("boxOut", 30),
    MakeSocket("bit0", 40), MakeSocket("bit1", 50) };
sockets[0].type = sockets[2].type = Socket.Type.Output;
sockets[0].alwaysPowered = true;
// boxOut is tied to boxIn, and the tests show boxOut lighting once power reaches boxIn.
sockets[2].powerSocket = sockets[1];

var loaderObject = Place("loader", 60);
var loader = loaderObject.AddComponent<WorldLoader>();
loader.sockets = sockets[3..];
loader.worlds = new[] { "", "Forest", "Cave", "Sea" };
loader.origin = Place("origin", 100, 5).transform;
loader.text = loaderObject.AddComponent<Text>();
var doorObject = Place("door", 80);
doorObject.AddComponent<Collider2D>();
loader.door = doorObject.AddComponent<Door>();
loader.doorCloseDelay = 1;
// Index 0, the empty world, is skipped here and gets no level, so choosing it leaves no Root
// object to print; each other world builds one object tagged Root at (1, 2).
foreach (var world in loader.worlds[1..])
    Engine.levels[world] = () => Place("root", 1, 2).tag = "Root";

while (Console.ReadLine() is { } line)
{
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    switch (words.FirstOrDefault())
    {
        case "at": player.transform.position = new Vector2(float.Parse(words[1]), 0); break;
        // The press lasts a single frame, because Engine.Frame clears it at its end.
        case "use": Input.pressed = "Use"; break;
        case "switch": loader.SwitchWorld(); break;
        // Seconds become frames of 1/50 s: "wait 0.94" runs 47 frames and "wait 0.02" runs one;
        // any other line, even an unknown or empty one, runs a single frame.
        case "wait": frames = (int)Math.Round(float.Parse(words[1]) * 50); break;
    }
    for (int i = 0; i < frames; i++) Engine.Frame(0.02);

    var held = player.holding == null ? "nothing" : $"{player.holding.gameObject.name} {player.holding.transform.position}";
    var root = GameObject.FindGameObjectWithTag("Root");
    // Each input line prints exactly one scene line, so output line i answers input line i, which
    // is how the tests index the output.
    Console.WriteLine(string.Join(" | ", sockets.Select(s =>
            $"{s.gameObject.name} {s.GetComponent<SpriteRenderer>().sprite?.name} {s.otherSocket?.gameObject.name ?? "-"}")
        .Prepend($"player {player.transform.position} holds {held}")
        .Append($"text {loader.text.text}")
        .Append("world " + (root == null ? "none" : $"{root.name} {root.transform.position}"))
        .Append("door " + (loader.door.IsOpen() ? "open" : "shut"))));
}
