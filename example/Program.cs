/*
 * Runs the menu scene in a console and reprints its screen after each typed line.
 */
using System;
using UnityEngine;

Application.quitting += () => Environment.Exit(0);
Scene.Build();
Scene.Send("Start");
Console.WriteLine(Scene.Screen());
while (Console.ReadLine() is string line)
{
    Scene.Press(line);
    Console.WriteLine(Scene.Screen());
}
