// Stand-in for the Unity engine's Resources (engine not rebuilt): loads from the Resources folder beside the program.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        static Object Load(string path, Type type)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            foreach (string file in Directory.GetFiles(dir))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                Object asset;
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".json": case ".txt": case ".bytes": asset = new TextAsset(File.ReadAllText(file)); break;
                    // Image files give an empty Sprite or a 0 x 0 Texture2D without reading the
                    // file, unlike Unity, which loads the pixels.
                    case ".png": case ".jpg": asset = type == typeof(Sprite) ? new Sprite() : new Texture2D(0, 0); break;
                    case ".wav": case ".ogg": case ".mp3": asset = new AudioClip(); break;
                    default: continue;
                }
                if (!type.IsInstanceOfType(asset)) continue;
                asset.name = name;
                return asset;
            }
            return null;
        }
    }
}
