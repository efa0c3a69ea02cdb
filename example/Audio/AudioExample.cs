// AudioPlugin's example: picks the given track in the stand-in picker, then prepares, plays, seeks,
// pauses and stops it through the plug-in, and releases it by destroying the plug-in's object.
using System;
using com.telrato.unity.android;
using UnityEngine;

public static class AudioExample
{
    /// <summary>
    /// Argument: the WAV track that the user picks.
    /// </summary>
    public static void Main(string[] args)
    {
        if (args.Length != 1)
        {
            Console.WriteLine("usage: dotnet run --project example/Audio -- track.wav");
            return;
        }
        // AudioPlugin's code requires its object to be named AudioPlugin.
        GameObject gameObject = new GameObject("AudioPlugin");
        AudioPlugin plugin = gameObject.AddComponent<AudioPlugin>();
        RORAudioPlugin.NextPick = args[0];
        plugin.Init(path => Console.WriteLine("picked: " + path));
        plugin.Prepare();
        Console.WriteLine("duration: " + plugin.GetDuration() + " ms");
        plugin.Start();
        plugin.SeekTo(plugin.GetDuration() / 2);
        plugin.Pause();
        plugin.Stop();
        UnityEngine.Object.Destroy(gameObject);
    }
}
