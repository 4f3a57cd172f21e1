using System;
using UnityEngine;

namespace Beldaria
{
	public class HoverBehaviour : MonoBehaviour
	{
		[SerializeField] float _magnitude;
		[SerializeField] float _frequence;
		[SerializeField] Vector3 _axis;
		
		// Commonly, UI ignores timescale
		[SerializeField] bool _useTimeScale;

		Vector3 _startPos;
		// Ensures that each objects are semi random without needing a new seed
		float _offset;

		void Start()
		{
			_startPos = transform.localPosition;
			// A random phase gives each object a different bob position without reseeding.
			_offset = UnityEngine.Random.Range(0f, Mathf.PI * 2);
		}

		void Update()
		{
			float time = _useTimeScale ? Time.time : Time.unscaledTime;
			float amplitude = Mathf.Sin(_offset + time * _frequence) * _magnitude;
			transform.localPosition = _startPos + amplitude * _axis;
		}
	}
}
