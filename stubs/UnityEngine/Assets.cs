// Stand-in for Unity's Resources and assets: prefabs registered by the player stand-in, and
// TextAsset, AudioClip and Sprite read from the files under Resources beside the program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

    /// <summary>
    /// Unity also reads .xml, .bytes and other text extensions as a TextAsset; in this stub any
    /// extension not listed below gives null.
    /// </summary>
    public class TextAsset : Object {
        public string text { get; internal set; }
    }

    public class AudioClip : Object {
    }

    public class Sprite : Object {
    }

    public static class Resources {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path) {
            return Load(path, typeof(Object));
        }

        static Object Load(string path, Type type) {
            if (type.IsAssignableFrom(typeof(GameObject)) && Engine.prefabs.TryGetValue(path, out GameObject prefab)) {
                return prefab;
            }
            string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            if (!Directory.Exists(folder)) return null;
            foreach (string file in Directory.GetFiles(folder, Path.GetFileName(path) + ".*")) {
                if (!loaded.TryGetValue(file, out Object asset)) {
                    asset = Read(file);
                    loaded[file] = asset;
                }
                if (asset != null && type.IsInstanceOfType(asset)) return asset;
            }
            return null;
        }

        static Object Read(string file) {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant()) {
                case ".txt":
                case ".csv":
                case ".json":
                    return new TextAsset { name = name, text = File.ReadAllText(file) };
                case ".wav":
                case ".ogg":
                case ".mp3":
                    // The clip and the sprite made here carry only a name, with none of the
                    // samples, length or texture that Unity's have.
                    return new AudioClip { name = name };
                case ".png":
                case ".jpg":
                    return new Sprite { name = name };
                default:
                    return null;
            }
        }
    }

    public class AudioSource : Behaviour {
        public AudioClip clip;
        public bool loop;
        float level = 1f;

        public bool isPlaying { get; private set; }

        public float volume {
            get { return level; }
            set { level = Math.Clamp(value, 0f, 1f); }
        }

        // Plays nothing; prints the clip and the volume so a person can follow the sound.
        public void Play() {
            isPlaying = true;
            Console.WriteLine("Sound: " + (clip != null ? clip.name : gameObject.name) + " volume " + Math.Round(volume, 2));
        }

        public void Stop() {
            isPlaying = false;
        }
    }
}
