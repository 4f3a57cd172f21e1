using System;

namespace Beldaria.Utility
{
    public static class ActionExtensions
    {
        /// <summary>
        /// Invokes the action, or does nothing when it is null (an event with no subscribers).
        /// </summary>
        public static void SafeInvoke(this Action action)
        {
            action?.Invoke();
        }

        public static void SafeInvoke<T>(this Action<T> action, T value)
        {
            action?.Invoke(value);
        }
    }
}
