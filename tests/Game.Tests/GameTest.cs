using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityPlayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {

    // Boots the game on the stand-ins for each test and drives it as the start command does.
    public abstract class GameTest : IDisposable {
        readonly TextWriter console = Console.Out;
        readonly StringWriter output = new StringWriter();

        protected GameTest() {
            Console.SetOut(output);
            Player.Boot();
        }

        public void Dispose() {
            Console.SetOut(console);
        }

        protected string Output => output.ToString();

        // How many times the sound of that clip or SE prefab was played at that volume (any volume
        // when null).
        protected int Played(string sound, string volume = null) {
            return Regex.Matches(Output, "Sound: " + Regex.Escape(sound) + " volume " + (volume ?? "")).Count;
        }

        protected static void Wait(int frames) {
            Player.Wait(frames);
        }

        protected static GameObject Find(string name) {
            return GameObject.Find(name);
        }

        protected static T Find<T>(string name) {
            return GameObject.Find(name).GetComponent<T>();
        }

        protected static void Click(string name) {
            Assert.True(Player.Click(name), "no active button " + name);
        }

        protected static void Keys(params KeyCode[] keys) {
            Player.Keys(keys);
        }

        // The active children of that object with that name.
        protected static List<GameObject> Children(string parent, string name) {
            List<GameObject> found = new List<GameObject>();
            foreach (Transform child in Find(parent).transform) {
                if (child.gameObject.name == name && child.gameObject.activeInHierarchy) found.Add(child.gameObject);
            }
            return found;
        }

        // Runs frames until the condition holds; fails when it does not within max frames.
        protected static int WaitUntil(Func<bool> condition, int max) {
            for (int frames = 0; frames <= max; frames++) {
                if (condition()) return frames;
                Player.Wait(1);
            }
            Assert.Fail("the condition did not hold within " + max + " frames");
            return max;
        }

        protected static int WaitForObject(string name, int max = 400) {
            return WaitUntil(() => Find(name) != null, max);
        }

        protected static void ToTitle() {
            WaitForObject("TitleControl");
        }

        protected static void ToHome() {
            ToTitle();
            Click("StartButton");
            WaitForObject("GameHomeControl");
        }

        protected static void ToStage(int ship) {
            ToHome();
            Click("PlayerButton_" + ship);
            Click("OkButton");
            WaitForObject("StageGameControl");
            Wait(1);
        }

        // Z on the intro overlay starts the fight.
        protected static void StartFight(int ship) {
            ToStage(ship);
            Keys(KeyCode.Z);
            Wait(1);
            Keys();
            Wait(1);
        }
    }
}
