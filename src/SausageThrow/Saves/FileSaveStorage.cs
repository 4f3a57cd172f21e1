using System;
using System.IO;
using Beldaria.Logging;
using Beldaria.Utility;
using SausageThrow.Utility.Json;
using UnityEngine;

namespace SausageThrow.Saves
{
    /// <summary>
    /// Keeps the save as JSON in a file under Application.persistentDataPath.
    /// </summary>
    public class FileSaveStorage : ISaveStorage
    {
        // The folder is there from the start, so the storage is ready at once.
        readonly Observable<bool> _initialized = new Observable<bool>(true);

        static string path => Path.Combine(Application.persistentDataPath, "save.json");

        public Beldaria.Utility.IObservable<bool> initializedObservable => _initialized;

        /// <summary>
        /// Hands a new SaveState when there is no save yet.
        /// </summary>
        public void LoadSave(Action<SaveState> responseCallback)
        {
            responseCallback(File.Exists(path) ? JsonSerialization.FromJson<SaveState>(File.ReadAllText(path)) : new SaveState());
        }

        public void WriteSave(SaveState save, Action<bool> onFinished)
        {
            try
            {
                File.WriteAllText(path, JsonSerialization.ToJson(save));
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                Log.Error("Failed to write the save: " + e.Message);
                onFinished.SafeInvoke(false);
                return;
            }
            onFinished.SafeInvoke(true);
        }
    }
}
