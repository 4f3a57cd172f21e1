using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Beldaria
{
	/// <summary>
	/// Generic singleton that can be used for any normal object that needs to be singleton
	/// Dependencies should be avoided and instead supplied via a facade.
	/// Only use singleton if there is a very good reason
	/// </summary>
	public abstract class GenericSingleton<T> where T : GenericSingleton<T>
	{
		/// <summary>
		/// Built lazily by reflection, and never thread-safe.
		/// </summary>
		private static T _instance;

		public static T Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = Instantiate();
				}
				return _instance;
			}
		}

		/// <summary>
		/// Requires a private or protected parameterless constructor and no public constructor, so
		/// the class cannot be constructed outside Instance.
		/// </summary>
		private static T Instantiate() {
			Type type = typeof(T);
			
			// get the non-public, parameterless instance constructor info
			var constructor = type.GetConstructor(
				BindingFlags.NonPublic | BindingFlags.Instance,
				null,
				Type.EmptyTypes,
				null);
			
			// if there's no compatible constructor, error
			if (constructor == null) {
				throw new InvalidOperationException(
					"GenericSingleton could not find non-public constructor in class " + type.Name);
			}
        
			// if any public constructor exists, error
			if (type.GetConstructors(BindingFlags.Public | BindingFlags.Instance).Any()) {
				throw new InvalidOperationException(
					"Class: " + type.Name + " which inherits from GenericSingleton has a public constructor");
			}
        
			// bind and return an instance
			return (T) constructor.Invoke(null);
		}
	}
}
