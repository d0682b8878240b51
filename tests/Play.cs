using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// Starts the example program with typed commands and reads the scene it plays.
public static class Play
{
    public static void Start(params string[] commands)
    {
        Engine.QuitRequested = false;
        Console.SetIn(new StringReader(string.Join("\n", commands)));
        Program.Main();
    }

    public static void Level() => Start("click StartGame", "wait 1");

    public static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Run(command);
    }

    public static int Scene => SceneManager.GetActiveScene().buildIndex;

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    public static Vector3 At(string name) => Find(name).transform.position;

    // Puts an object at a spot and runs a frame.
    public static void Place(string name, Vector3 position)
    {
        Find(name).transform.position = position;
        Engine.Frame();
    }
}
