/*
 * Abstract base that moves a bullet's visual object along a LeanTween spline and turns it about
 * the Z axis to face its direction of travel. A subclass implements Initialize. CreateMoveSpline
 * builds the spline and starts a moveSpline tween on the bullet's resource GameObject.
 * OnTweenUpdate rotates the transform from the change in position since its previous call, which
 * is kept in _prevPos, and OnTweenFinished resets the tween and sets _Finished. Update returns
 * true until that flag is set and false after.
 */
using UnityEngine;
using UIBase;
using NGameObject;
using NGameProcess;
using NGameObject.NObject;
using Logic.NFeature;
using Logic.NPerform.NGame.NSkill;
using Logic.NFeature.NProperty;
using Logic.NTable.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NItem;
using ClientLogic.Table.NFlyweight.NBattle;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NPerform.NGame.NGuild;
using System.Linq;

namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.TweenBulletItem
{
	public abstract class TweenUpdater
	{
		protected LTDescr _twDescr;
		protected LTSpline _twSpline;

		protected TweenBullet _bullet;
		protected Vector3 _prevPos = Vector3.zero;

		protected float _moveTimelength;
		protected bool _Finished;
		/// <summary>
		/// When false and the agent check passes, the bullet faces 180 degrees away from its
		/// direction of travel.
		/// </summary>
		protected bool _direction = true;

		public abstract bool	Initialize(TweenBullet bullet);

		#region Unity Callback

		public virtual bool Update()
		{
			if (_Finished)
				return false;

			return true;
		}

		#endregion

		#region Virtual Funtions

		protected virtual void OnTweenUpdate(float fRatio)
		{
			// A ratio of zero or less leaves the rotation unchanged.
			if (fRatio <= 0.0f)
				return;

			if (_bullet == null)
				return;

			if( _bullet.LogicObject == null ||
				_bullet.LogicObject.Root == null ||
				_bullet.LogicObject.Visual == null ||
				_bullet.LogicObject.Visual.Anim == null ||
				_bullet.LogicObject.Visual.Anim.Resource == null ||
				null == _bullet.LogicObject.Visual.Anim.Resource.Value)
				return;

			if (_bullet.LogicObject.Visual.Context == null ||
				_bullet.LogicObject.Visual.Context.Agent == null)
				return;

			var visualCom	= _bullet.LogicObject.Visual;
			var trans		= _bullet.LogicObject.Visual.Anim.Resource.Value.transform;

			if (null != _twSpline)
			{
				var newPosition	= _twSpline.point(fRatio);
				var dirVec		= newPosition - _prevPos;

				// Angle of travel in degrees: a step of (1, 1) gives 45, a step of (-1, 0) gives
				// 180, and a zero step gives 0.
				float fZ = Mathf.Atan2(dirVec.y, dirVec.x) * Mathf.Rad2Deg;

				var agentCom = visualCom.Context.Agent;
				// If the agent check fails, the bullet always faces along its path and _direction
				// is not consulted.
				if (false == Common.CheckAgent(agentCom))
					trans.eulerAngles = new Vector3(0, 0, fZ);
				else if (_direction)
					trans.eulerAngles = new Vector3(0, 0, fZ);
				else
					trans.eulerAngles = new Vector3(0, 0, fZ - 180.0f);
				
				// Stored so the next call measures direction from this point; on the first call it
				// is still Vector3.zero.
				_prevPos = newPosition;
			}
			else
			{
				// Without a spline the position is read from the transform itself, so the rotation
				// follows however else the object moved.
				Vector3 newPosition = trans.position;	

				var dirVec = newPosition - _prevPos;

				dirVec = dirVec.normalized;
				
				float fZ = Mathf.Atan2(dirVec.y, dirVec.x) * Mathf.Rad2Deg;

				var agentCom = visualCom.Context.Agent;
				if (false == Common.CheckAgent(agentCom))
					trans.eulerAngles = new Vector3(0, 0, fZ);
				else if (_direction)
					trans.eulerAngles = new Vector3(0, 0, fZ);
				else
					trans.eulerAngles = new Vector3(0, 0, fZ - 180.0f);

				_prevPos = newPosition;
			}
		}

		protected virtual void	OnTweenFinished()
		{
			if (null != _twDescr)
				_twDescr.reset();

			// With both references cleared, OnTweenUpdate takes its non-spline branch until
			// CreateMoveSpline runs again.
			_twDescr = null;
			_twSpline = null;

			_Finished = true;
		}

		protected virtual void CreateMoveSpline(int dataKeyIndex, Vector3 from, Vector3 to, float time)
		{
			if (_bullet == null ||
				_bullet.LogicObject == null ||
				_bullet.LogicObject.Root == null ||
				_bullet.LogicObject.Visual == null ||
				_bullet.LogicObject.Visual.Anim == null ||
				_bullet.LogicObject.Visual.Anim.Resource == null ||
				null == _bullet.LogicObject.Visual.Anim.Resource.Value)
			{
				// With no visual object to move, the tween is finished at once, so Update returns
				// false.
				OnTweenFinished();
				return;
			}

			var rootCom = _bullet.LogicObject.Root;
			var visualCom = _bullet.LogicObject.Visual;

			// Create Spline
			LeanTweenType easeType = LeanTweenType.linear;	
			Vector3[] curveVec = null;

			TweenBulletData.Item item = TweenBulletData.GetItem(dataKeyIndex);

			// With no table item, the path ignores from and to and runs straight from the bullet's
			// _fromPosition to _toPosition. Each endpoint is doubled because LTSpline uses its
			// first and last points as control points.
			if (item == null)
			{
				curveVec = new Vector3[4];

				curveVec[0] = _bullet._fromPosition;				
				curveVec[1] = _bullet._fromPosition;
				
				curveVec[2] = _bullet._toPosition;
				curveVec[3] = _bullet._toPosition;
			}
			else
			{
				easeType = item.tweenType;				
				curveVec = TweenBulletData.ConvertAniCurveToPoint(from, to, dataKeyIndex);
			}

			_twSpline = new LTSpline(curveVec);
			// Moves the resource GameObject along _twSpline over time seconds, eased with the
			// item's tween type or linear.
			_twDescr = LeanTween.moveSpline(visualCom.Anim.Resource.Value, _twSpline, time);
			
			if (null != _twDescr)
				_twDescr.setEase(easeType);
		}		
		#endregion
	}
};
