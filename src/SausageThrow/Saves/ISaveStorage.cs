/*
 * Abstracts save persistence behind callback-based load and write calls, plus an observable that
 * reports initialization as a bool.
 */
using System;
using Beldaria.Utility;
using SausageThrow.Utility.Json;
using UnityEngine;

namespace SausageThrow.Saves
{
    public interface ISaveStorage
    {
        void LoadSave(Action<SaveState> responseCallback);
        void WriteSave(SaveState save, Action<bool> onFinished);

        Beldaria.Utility.IObservable<bool> initializedObservable { get; }
    }
}
