/*
 * Persists objects to and from files under Application.persistentDataPath with BinaryFormatter,
 * naming each file with the given name plus ".dat". Save overwrites any existing file. Load
 * returns null when the file does not exist, so callers should treat null as nothing saved yet.
 */
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using UnityEngine;

namespace CommonEngine
{
    public static class GameDataHandler
    {
        private const string fileExtension = ".dat";

        public static void Save<T>(T obj, string fileName) where T : class
        {
            BinaryFormatter binaryFormatter = new BinaryFormatter();
            // For example, fileName progress maps to progress.dat inside the persistent data
            // folder.
            string path = string.Format("{0}/{1}{2}", Application.persistentDataPath, fileName, fileExtension);
            using FileStream fileStream = File.Create(path);

            binaryFormatter.Serialize(fileStream, obj);
            fileStream.Close();
        }

        public static T Load<T>(string fileName) where T : class
        {
            string path = string.Format("{0}/{1}{2}", Application.persistentDataPath, fileName, fileExtension);

            if (File.Exists(path))
            {
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                using FileStream fileStream = File.Open(path, FileMode.Open);
                // The cast throws if the file holds an object of a type other than T.
                T loadedObj = (T)binaryFormatter.Deserialize(fileStream);

                fileStream.Close();

                return loadedObj;
            }
            else
            {
                return null;
            }
        }
    }
}
