using System;
using System.Collections.Generic;

namespace Beldaria.Utility
{
    public interface IObservable<T>
    {
        T value { get; }
        event Action<T> changed;
    }

    /// <summary>
    /// A value that raises changed when it is set to a different value.
    /// </summary>
    public class Observable<T> : IObservable<T>
    {
        T _value;

        public event Action<T> changed;

        public Observable(T value = default)
        {
            _value = value;
        }

        public T value
        {
            get => _value;
            set
            {
                if (EqualityComparer<T>.Default.Equals(_value, value))
                    return;
                _value = value;
                changed.SafeInvoke(value);
            }
        }
    }
}
