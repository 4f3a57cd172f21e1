/*
 * Adds no members; its inherited Awake still calls D.Initialize.
 */
using Beldaria;
using Beldaria.Initialization;
using UnityEngine;

namespace SausageThrow.Initialization
{
    public class DependencyInitializer : DependentMonoBehaviour
    {
    }
}
