/*
 * Moves the damage font object away from the local position it had at construction. The horizontal
 * offset grows with the square of the time ratio and the vertical one with its square root, so the
 * text rises fast and then drifts sideways. The side is picked at random once per instance.
 */
using UnityEngine;
using NDamage.NXml.NAnimation;

namespace NGameObject.NObject.NField.NDamageFont.NObjectProperty
{
	public class ChangePosition : IAction 
	{
		private readonly GameObject _target;

		private float _startTime;
		private float _duration;

		private readonly Vector3 _startPosition;
		private readonly Vector2 _moveValue;
		private readonly bool _isRight;

		public ChangePosition(GameObject target, float standardTime, Position xmlData)
		{
			_target = target;
			_startTime = standardTime + xmlData.StartTime;
			_duration = xmlData.EndTime - xmlData.StartTime;
			// Captured at construction, which Prepare does right after centring the object.
			_startPosition = target.transform.localPosition;
			_moveValue = new Vector2(xmlData.MoveX, xmlData.MoveY);
			// Integer Random.Range(0,2) returns 0 or 1, so each side is equally likely.
			_isRight = Random.Range(0,2) == 0? true : false;
		}

		/// <summary>
		/// Offsets are applied relative to _startPosition, so there is nothing to undo here.
		/// </summary>
		public void Destroy()
		{
			
		}

		public void Update()
		{
			if ((Time.time - _startTime) < 0) return;
			
			var ratio = (Time.time - _startTime) / _duration;

			// E.g. ratio 0.25 with MoveX 40 and MoveY 20 gives x 40 × 0.0625 = 2.5 and y 20 × 0.5
			// = 10.
			var moveX = _moveValue.x * GetSquaredRatio(ratio);
			var moveY = _moveValue.y * GetRootRatio(ratio);
            var result = _isRight ? moveX : -moveX;

			_target.transform.localPosition = _startPosition + new Vector3(result, moveY);
		}

		float GetSquaredRatio(float timeRatio)
		{
			return timeRatio * timeRatio;
		}

		float GetRootRatio(float timeRatio)
		{
			return Mathf.Sqrt(timeRatio);
		}
	}
}
