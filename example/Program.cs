// The host: plays Unity's part for the game's scripts. It builds the scenes, runs the frames and
// reads typed commands in place of taps, one a line, printing the log as it goes:
//   wait S              run S seconds of frames
//   tap NAME            press the active button NAME, or the on-screen GUI button so labelled
//   send NAME METHOD [ARG]  call a public method of the object's components, as a listener would
//   load SCENE          load a scene
//   screen [NAME]       print the active objects under NAME with their texts, sprites and panels
// Options: --scene NAME (default splashScreen), --seed N.
using System;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        string scene = "splashScreen";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--scene") scene = args[i + 1];
            if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
        }
        Application.logMessageReceived += (message, stackTrace, type) =>
            Console.WriteLine(type == LogType.Log ? message : type + ": " + message);
        Scenes.Register();
        Host.Start(scene);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            Console.Write(Host.Run(line));
        }
        PlayerPrefs.Save();
    }
}
