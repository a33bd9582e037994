using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Plays the game as the example starts it, in a fresh data folder, with the log kept. The engine
    /// stand-in is one static world, so tests run one at a time.
    /// </summary>
    public abstract class Play : IDisposable
    {
        protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        protected readonly List<string> log = new List<string>();

        protected Play()
        {
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            Application.logMessageReceived += keep;
            Launch();
        }

        void keep(string message, string stack, LogType type) => log.Add(message);

        /// <summary>A new start of the game on the same saved data.</summary>
        protected void Launch()
        {
            Engine.Reset();
            // A new process starts with no listeners on the game's static events.
            foreach (var field in typeof(SDK).Assembly.GetTypes()
                         .SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                         .Where(f => typeof(Delegate).IsAssignableFrom(f.FieldType) && !f.IsInitOnly))
                field.SetValue(null, null);
            Engine.logOutput = null;
            Engine.persistentDataPath = dataPath;
            UnityEngine.Random.InitState(1);
            Host.Start();
        }

        protected void Do(params string[] commands)
        {
            foreach (string command in commands) Host.Play(command);
        }

        protected static GameObject Find(string name, int index = 0) => Host.Find(name, index);

        protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;

        public void Dispose()
        {
            Engine.Reset();
            Application.logMessageReceived -= keep;
            if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
        }
    }
}
