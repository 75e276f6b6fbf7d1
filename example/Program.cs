// The start: builds the scene, then does one typed line at a time until Quit or the end of input.
using System;
using UnityEngine;

Scene.Build();
string line;
while (!Engine.quit && (line = Console.ReadLine()) != null)
{
    try
    {
        Scene.Do(line);
    }
    catch (Exception e)
    {
        Console.WriteLine("Error: " + (e.InnerException ?? e).Message);
    }
}
