/*
 * Moves a bullet along a curved spline. Initialize checks the chain from bullet to resource and
 * converts the move time to seconds. It picks spline key 0 or 1 from the marker handle's parity,
 * builds the tween through the base class and wires the update and completion callbacks. The
 * remaining overrides defer to the base.
 */
namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.TweenBulletItem
{
    using System;
    using UnityEngine;

    public class TweenCurve : TweenUpdater
    {
        public TweenCurve()
        {
        }

        public override bool Initialize(TweenBullet bullet)
        {
            this._bullet = bullet;
            this._Finished = false;

            // Any missing link ends the tween and returns false, which makes LoadSuccess destroy
            // the bullet.
            if (this._bullet == null || this._bullet.LogicObject == null || this._bullet.LogicObject.Root == null || this._bullet.LogicObject.Visual == null || this._bullet.LogicObject.Visual.Anim == null || this._bullet.LogicObject.Visual.Anim.Resource == null || null == this._bullet.LogicObject.Visual.Anim.Resource.Value)
            {
                OnTweenFinished();
                return false;
            }

            NGameObject.NObject.NField.NEffect.NCommon.Visual visual = this._bullet.LogicObject.Visual;

            this._prevPos = this._bullet._fromPosition;

            // Milliseconds to seconds: 800 becomes 0.8.
            this._moveTimelength = (float)this._bullet.LogicObject.Root.MoveTimeLength * 0.001f;

            if (this._bullet._fromPosition.x > this._bullet._toPosition.x)
            {
                this._direction = false;
            }

            int nCreateDirKey = 0;
            // An odd handle selects TweenBulletData key 1 and an even one key 0, so the two use
            // different curve presets.
            if (bullet.LogicObject.Root.MarkerHandle % 2 == 1)
                nCreateDirKey = 1;

            this.CreateMoveSpline(nCreateDirKey, _bullet._fromPosition, _bullet._toPosition, this._moveTimelength);
            // A null descriptor means the base could not build the tween.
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
