/*
 * Runs the scene from console lines until input ends. While the recruiter's screen is shown, a
 * line is answered there. Otherwise its keys are walked for one second, then the positions and any
 * newly opened screen's text are printed.
 */
using System;
using UnityEngine;

var scene = new Scene();
Console.WriteLine("Type w, a, s and d to walk for a second (the recruiter stands ahead); on its screen, type an answer.");
string line;
while ((line = Console.ReadLine()) != null)
{
    if (scene.screen.activeSelf)
    {
        Console.WriteLine(scene.Answer(line));
        continue;
    }
    scene.Walk(line, 1);
    var player = scene.player.transform;
    Console.WriteLine($"player at {player.position} facing {player.TransformDirection(new Vector3(0, 0, 1))}, camera at {scene.camera.transform.position}");
    if (scene.screen.activeSelf)
        Console.WriteLine(scene.output.text);
}
