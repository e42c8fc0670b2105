/*
 * Scales the damage font object across two halves of its window: first from the initial size up to
 * the maximum, then down to the minimum. Only x and y change; z stays 1. After the window the last
 * value stays until Destroy resets the scale to one.
 */
using UnityEngine;
using NDamage.NXml.NAnimation;

namespace NGameObject.NObject.NField.NDamageFont.NObjectProperty 
{
	public class ChangeScale : IAction
	{
		private readonly GameObject _target;

		private float _startTime;
		private float _duration;

		private readonly float _initScale;
		private readonly float _minScale;
		private readonly float _maxScale;

		public ChangeScale(GameObject target, float standardTime, Scale xmlData)
		{
			_target = target;
			_startTime = standardTime + xmlData.StartTime;
			_duration = xmlData.EndTime - xmlData.StartTime;
			_initScale = xmlData.InitSize;
			_minScale = xmlData.MinSize;
			_maxScale = xmlData.MaxSize;
		}

		public void Destroy()
		{
			_target.transform.localScale = Vector3.one;
		}

		public void Update()
		{
			if ((Time.time - _startTime) < 0) return;
			
			// E.g. a duration of 0.6 at 0.15 s elapsed gives ratio 0.5, halfway from the initial
			// size to the maximum.
			if ((Time.time - _startTime) < (_duration * 0.5f))
			{
				var ratio = (Time.time - _startTime) / (_duration * 0.5f);

				var value = Mathf.Lerp(_initScale, _maxScale, ratio);

				_target.transform.localScale = new Vector3(value, value, 1.0f);
				return;
			}

			// Second half: at 0.45 s of 0.6 the ratio is 0.5, halfway from the maximum to the
			// minimum. Past the duration neither branch runs.
			if ((Time.time - _startTime) < _duration)
			{
				var ratio = ((Time.time - _startTime) - (_duration * 0.5f)) / (_duration * 0.5f);

				var value = Mathf.Lerp(_maxScale, _minScale, ratio);

				_target.transform.localScale = new Vector3(value, value, 1.0f);
				return;
			}
		}
	}
}
