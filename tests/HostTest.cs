using System;
using System.IO;
using System.Reflection;
using SausageThrow;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Starts each test as a new run of the player: the stand-in reset, D not yet made, and an
    /// empty save folder.
    /// </summary>
    public abstract class HostTest : IDisposable
    {
        protected readonly string saveFolder = Directory.CreateTempSubdirectory().FullName;

        protected HostTest()
        {
            StartNewRun();
        }

        protected void StartNewRun()
        {
            UnityHost.Reset();
            foreach (var field in typeof(D).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
                field.SetValue(null, null);
            Application.persistentDataPath = saveFolder;
        }

        public void Dispose()
        {
            Directory.Delete(saveFolder, true);
        }
    }
}
