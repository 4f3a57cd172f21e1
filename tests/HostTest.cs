using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>Resets the Unity stand-in before each test: the engine's state is static.</summary>
    public abstract class HostTest
    {
        protected HostTest()
        {
            UnityHost.Reset();
        }
    }
}
