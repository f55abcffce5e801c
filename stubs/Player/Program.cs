// Stand-in for the Unity player: the start. It does the engine's part and no more: it makes the
// first scene's object (a GameObject holding ApplicationScene) and runs the engine loop for a
// bounded game time. Usage: Player [persistent data folder] [game seconds]
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        if (args.Length > 0)
            Host.PersistentDataPath = args[0];
        float seconds = args.Length > 1 ? float.Parse(args[1], CultureInfo.InvariantCulture) : 10f;
        new GameObject("ApplicationScene").AddComponent<ApplicationScene>();
        Host.Run(seconds);
    }
}
