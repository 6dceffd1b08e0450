// Stand-in for the Unity player: boots the game on the engine stand-in and carries out the typed
// commands (wait, keys, mouse, click, slide, show). The tests drive the game through it too.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace UnityPlayer {

    public static class Player {
        // Forgets the last run, builds the scenes and prefabs and opens SplashScene.
        public static void Boot() {
            Engine.Reset();
            // Clears static members that would otherwise carry over from an earlier Boot in the
            // same process; the Unity player starts each run with fresh statics.
            GlobalMethod.global = null;
            BGMControl.global = null;
            // Seeds Random with 0 on every boot, so each run draws the same numbers, unlike the
            // Unity player, whose starting seed changes from run to run.
            UnityEngine.Random.InitState(0);
            Scenes.Register();
            Prefabs.Register();
            Engine.LoadScene("SplashScene");
        }

        // Runs up to n frames; stops early when the game quits.
        public static void Wait(int frames) {
            for (int i = 0; i < frames && !Engine.QuitRequested; i++) {
                Engine.RunFrame();
            }
        }

        public static void Keys(params KeyCode[] keys) {
            Input.SetKeys(keys);
        }

        public static void Mouse(int button = -1) {
            Input.SetMouseButton(button);
        }

        public static bool Click(string name) {
            Button button = GameObject.Find(name)?.GetComponent<Button>();
            if (button == null) return false;
            // Invokes onClick directly and skips the pointer events and the active and
            // interactable checks that a real click in Unity passes through.
            button.onClick.Invoke();
            return true;
        }

        public static bool Slide(string name, float value) {
            Slider slider = GameObject.Find(name)?.GetComponent<Slider>();
            if (slider == null) return false;
            slider.value = value;
            return true;
        }

        // Carries out one typed command; false once the program should end.
        public static bool Command(string line) {
            string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return true;
            string rest = words.Length > 1 ? line.Trim().Substring(words[0].Length).Trim() : "";
            switch (words[0]) {
                case "quit":
                    return false;
                case "wait":
                    Wait(words.Length > 1 && int.TryParse(words[1], out int frames) ? frames : 1);
                    break;
                case "keys":
                    List<KeyCode> keys = new List<KeyCode>();
                    for (int i = 1; i < words.Length; i++) {
                        if (Enum.TryParse(words[i], true, out KeyCode key)) keys.Add(key);
                        else Console.WriteLine("unknown key " + words[i]);
                    }
                    Keys(keys.ToArray());
                    break;
                case "mouse":
                    // Only one mouse button counts as held at a time, and -1 releases it, unlike
                    // Unity, where several buttons can be down together.
                    Mouse(words.Length > 1 && int.TryParse(words[1], out int button) ? button : -1);
                    break;
                case "click":
                    if (!Click(rest)) Console.WriteLine("no active button " + rest);
                    break;
                case "slide":
                    int space = rest.LastIndexOf(' ');
                    if (space < 0 || !float.TryParse(rest.Substring(space + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out float value)
                        || !Slide(rest.Substring(0, space), value)) {
                        Console.WriteLine("no active slider for: slide " + rest);
                    }
                    break;
                case "show":
                    Console.Write(Show(rest));
                    break;
                default:
                    Console.WriteLine("unknown command " + words[0] + " (wait, keys, mouse, click, slide, show, quit)");
                    break;
            }
            // Application.Quit ends the program after the frame.
            if (Engine.QuitRequested) {
                Engine.RunFrame();
                return false;
            }
            return true;
        }

        // The active objects (all, or under the named one), one line each; siblings with one name
        // are folded into one line with their count.
        public static string Show(string name = "") {
            StringBuilder text = new StringBuilder();
            if (name == "") {
                List<Transform> roots = Engine.Roots().ConvertAll(go => go.transform);
                ShowSiblings(roots, 0, text);
            } else {
                GameObject found = GameObject.Find(name);
                if (found == null) return "no active object " + name + "\n";
                ShowSiblings(new List<Transform> { found.transform }, 0, text);
            }
            return text.ToString();
        }

        static void ShowSiblings(List<Transform> siblings, int depth, StringBuilder text) {
            List<string> order = new List<string>();
            Dictionary<string, List<Transform>> byName = new Dictionary<string, List<Transform>>();
            foreach (Transform t in siblings) {
                if (!t.gameObject.activeSelf) continue;
                if (!byName.TryGetValue(t.gameObject.name, out List<Transform> same)) {
                    same = new List<Transform>();
                    byName[t.gameObject.name] = same;
                    order.Add(t.gameObject.name);
                }
                same.Add(t);
            }
            foreach (string key in order) {
                List<Transform> same = byName[key];
                Transform first = same[0];
                text.Append(' ', depth * 2).Append(key);
                if (same.Count > 1) text.Append(" x").Append(same.Count);
                text.Append(' ').Append(Describe(first)).Append('\n');
                List<Transform> children = new List<Transform>();
                foreach (Transform child in first) children.Add(child);
                ShowSiblings(children, depth + 1, text);
            }
        }

        static string Describe(Transform t) {
            StringBuilder text = new StringBuilder("(" + Num(t.position.x) + ", " + Num(t.position.y) + ")");
            Vector3 scale = t.localScale;
            if (scale.x != 1 || scale.y != 1) text.Append(" scale ").Append(scale.x == scale.y ? Num(scale.x) : Num(scale.x) + "x" + Num(scale.y));
            if (t.eulerAngles.z != 0) text.Append(" turned ").Append(Num(t.eulerAngles.z));
            if (t.gameObject.tag != "Untagged") text.Append(" tag ").Append(t.gameObject.tag);
            Image image = t.GetComponent<Image>();
            if (image != null) {
                text.Append(" | Image");
                if (!image.enabled) text.Append(" hidden");
                Color c = image.color;
                if (c.r != 1 || c.g != 1 || c.b != 1) text.Append(" rgb(" + Num(c.r) + ", " + Num(c.g) + ", " + Num(c.b) + ")");
                text.Append(" alpha ").Append(Num(c.a));
                if (image.fillAmount != 1) text.Append(" fill ").Append(Num(image.fillAmount));
                if (image.sprite != null) text.Append(" sprite ").Append(image.sprite.name);
            }
            Text label = t.GetComponent<Text>();
            if (label != null) text.Append(" | Text \"").Append(label.text).Append('"');
            Slider slider = t.GetComponent<Slider>();
            if (slider != null) text.Append(" | Slider ").Append(Num(slider.value));
            AudioSource audio = t.GetComponent<AudioSource>();
            if (audio != null) {
                text.Append(" | AudioSource ").Append(audio.clip != null ? audio.clip.name : "(no clip)");
                text.Append(" volume ").Append(Num(audio.volume)).Append(audio.isPlaying ? " playing" : " stopped");
            }
            if (t.GetComponent<Button>() != null) text.Append(" | Button");
            return text.ToString();
        }

        static string Num(float value) {
            return Math.Round(value, 2).ToString(CultureInfo.InvariantCulture);
        }
    }
}
