using System.IO;
using UnityEngine;

namespace Assets.Source.DataControl.Base
{
    /// <summary>
    /// A designer-made data asset shared by every scene. Each scene's DataMaster initializes it on
    /// Awake, loads it on enable, saves it on disable and updates it every frame.
    /// </summary>
    public abstract class BaseDataContainer : ScriptableObject
    {
        #region Container life cycle
        /// <summary>
        /// Sets the container's static instance and checks its references.
        /// </summary>
        public abstract void initializeContainer();

        /// <summary>
        /// Writes the container's data file, if it has one.
        /// </summary>
        public abstract void saveContainer();

        /// <summary>
        /// Reads the container's data file back; with no file yet it falls back to
        /// createContainerData.
        /// </summary>
        public abstract void loadContainer();

        /// <summary>
        /// Builds the data to save from the designer's current values.
        /// </summary>
        public abstract void createContainerData();

        /// <summary>
        /// Called by DataMaster every frame; a hook for containers that follow edits while running.
        /// </summary>
        public virtual void updateEditor() { }
        #endregion

        #region Data files
        /// <summary>
        /// Full path of a data file in the persistent data folder.
        /// </summary>
        protected static string getDataFilePath(string fileName)
        {
            return Path.Combine(Application.persistentDataPath, fileName);
        }

        /// <summary>
        /// Saves data as JSON (its public fields) into the named file, replacing the old one.
        /// </summary>
        protected static void writeDataFile<T>(string fileName, T data)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(getDataFilePath(fileName), JsonUtility.ToJson(data));
        }

        /// <summary>
        /// Reads the named JSON file into data. False when there is no file yet, so the caller
        /// builds fresh data instead.
        /// </summary>
        protected static bool readDataFile<T>(string fileName, out T data)
        {
            data = default(T);
            string path = getDataFilePath(fileName);
            if (!File.Exists(path)) return false;

            data = JsonUtility.FromJson<T>(File.ReadAllText(path));
            return true;
        }
        #endregion
    }
}
