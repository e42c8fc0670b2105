/*
 * Moves a bullet along a straight spline. Initialize checks the chain from bullet to resource and
 * converts the move time to seconds. It builds a tween from start to end with spline key 4 over
 * the full time and wires the callbacks; the other overrides defer to the base.
 */
namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.TweenBulletItem
{
    using System;
    using UnityEngine;

    public class TweenShot : TweenUpdater
    {
        public TweenShot()
        {
        }

        public override bool Initialize(TweenBullet bullet)
        {
            this._bullet = bullet;
            this._Finished = false;

            // Any missing link ends the tween and returns false so LoadSuccess destroys the
            // bullet.
            if (this._bullet == null || this._bullet.LogicObject == null || this._bullet.LogicObject.Root == null || this._bullet.LogicObject.Visual == null || this._bullet.LogicObject.Visual.Anim == null || this._bullet.LogicObject.Visual.Anim.Resource == null || null == this._bullet.LogicObject.Visual.Anim.Resource.Value)
            {
                OnTweenFinished();
                return false;
            }

            // Leftward shots clear _direction; otherwise it keeps its current value.
            if (this._bullet._fromPosition.x > this._bullet._toPosition.x)
            {
                this._direction = false;
            }

            NGameObject.NObject.NField.NEffect.BulletRoot root = bullet.LogicObject.Root;
            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = bullet.LogicObject.Visual;


            // Milliseconds to seconds: 500 becomes 0.5.
            this._moveTimelength = (float)root.MoveTimeLength * 0.001f;
            this.CreateMoveSpline(4, _bullet._fromPosition, _bullet._toPosition, this._moveTimelength);

            if (null == this._twDescr)
            {
                OnTweenFinished();
                return false;
            }

            this._twDescr.setOnComplete(new Action(OnTweenFinished));
            this._twDescr.setOnUpdate(new Action<float>(OnTweenUpdate));
            return true;
        }

        public override bool Update()
        {
            return base.Update();
        }

        override protected void OnTweenUpdate(float fRatio)
        {
            base.OnTweenUpdate(fRatio);
        }

        override protected void OnTweenFinished()
        {
            base.OnTweenFinished();
        }

        override protected void CreateMoveSpline(int dataKeyIndex, Vector3 from, Vector3 to, float time)
        {
            base.CreateMoveSpline(dataKeyIndex, from, to, time);
        }
    }
}
