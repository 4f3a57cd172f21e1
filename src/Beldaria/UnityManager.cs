using UnityEngine;

namespace Beldaria
{
	/// <summary>
	/// UnityManager can be used as a hidden utility manager inside the scene
	/// The object is created if the instance is not already set
	/// Example: UnityManager<GUIManager>.instance.ShowPopUp("Warning: "You win a ball!");
	/// </summary>
	public class UnityManager<T> : MonoBehaviour where T : UnityManager<T>
	{
		static T _instance;

		public static T instance
		{
			get
			{
				if (_instance == null)
				{
					// Created lazily on first access and kept across scene loads.
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
					DontDestroyOnLoad(_instance.gameObject);
				}
				return _instance;
			}
		}
	}
}
