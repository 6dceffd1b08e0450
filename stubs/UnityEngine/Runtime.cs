// Stand-in for Unity's Time, Input, Debug, Application and SceneManager.
using System;
using System.Collections.Generic;

namespace UnityEngine {

    public static class Time {
        // The frame count times a fixed step of 1/60 s, so runs are repeatable.
        public static float time => Engine.frameCount / 60f;
    }

    public enum KeyCode {
        Z,
        R,
        T,
        LeftShift,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow,
    }

    public static class Input {
        static HashSet<KeyCode> held = new HashSet<KeyCode>();
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        static int mouse = -1;
        static int mouseBefore = -1;

        public static bool GetKey(KeyCode key) => held.Contains(key);

        // Held now and not in the frame before.
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);

        public static bool GetMouseButton(int button) => mouse == button;

        // Held now and not in the frame before.
        public static bool GetMouseButtonDown(int button) => mouse == button && mouseBefore != button;

        // The player stand-in sets what is held from now on.
        public static void SetKeys(IEnumerable<KeyCode> keys) {
            held = new HashSet<KeyCode>(keys);
        }

        public static void SetMouseButton(int button) {
            mouse = button;
        }

        internal static void EndFrame() {
            heldBefore = new HashSet<KeyCode>(held);
            mouseBefore = mouse;
        }

        internal static void Reset() {
            held = new HashSet<KeyCode>();
            heldBefore = new HashSet<KeyCode>();
            mouse = -1;
            mouseBefore = -1;
        }
    }

    public static class Debug {
        public static void Log(object message) {
            Console.WriteLine(message);
        }

        public static void LogError(object message) {
            Console.WriteLine("Error: " + message);
        }
    }

    public static class Application {
        // Ends the program after the frame.
        public static void Quit() {
            Engine.QuitRequested = true;
        }
    }
}

namespace UnityEngine.SceneManagement {

    public static class SceneManager {
        // The scene is built at the end of the frame.
        public static void LoadScene(string sceneName) {
            if (!Engine.HasScene(sceneName)) {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.RequestScene(sceneName);
        }
    }
}
