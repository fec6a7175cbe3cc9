using System.IO;
using UnityEngine;

namespace CI.QuickSave
{
    /// <summary>
    /// Saves and loads plain strings, each in its own text file under
    /// Application.persistentDataPath.
    /// </summary>
    public static class QuickSaveRaw
    {
        public static void SaveString(string filename, string value)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(PathOf(filename), value);
        }

        /// <summary>
        /// Throws when the file was never saved.
        /// </summary>
        public static string LoadString(string filename)
        {
            return File.ReadAllText(PathOf(filename));
        }

        public static bool Exists(string filename)
        {
            return File.Exists(PathOf(filename));
        }

        private static string PathOf(string filename)
        {
            return Path.Combine(Application.persistentDataPath, filename);
        }
    }
}
