/*
 * Moves a bullet out to its end point and back. Initialize sets the total time to twice
 * MoveTimeLength and builds the outbound leg with key 2 over half of it. When that leg completes,
 * OnTweenFinished discards it and builds the return leg with key 3 from the end point back to the
 * start. OnTweenFinishedBack ends the run: it clears the tween, sets _Finished and drops the
 * bullet reference.
 */
namespace NGameProcess.NField.NHandler.NMonoBehaviour.NEffect.TweenBulletItem
{
    using System;
    using UnityEngine;

    public class TweenPingPong : TweenUpdater
    {
        public TweenPingPong()
        {
        }

        public override bool Initialize(TweenBullet bullet)
        {
            this._bullet = bullet;
            this._Finished = false;

            if (this._bullet == null || this._bullet.LogicObject == null || this._bullet.LogicObject.Root == null || this._bullet.LogicObject.Visual == null || this._bullet.LogicObject.Visual.Anim == null || this._bullet.LogicObject.Visual.Anim.Resource == null || null == this._bullet.LogicObject.Visual.Anim.Resource.Value )
            {
                // Failure goes straight to the final handler, so no return leg is attempted.
                OnTweenFinishedBack();
                return false;
            }

            this._moveTimelength = (float)bullet.LogicObject.Root.MoveTimeLength * 0.001f;
            this._prevPos = this._bullet._fromPosition;

            // Total time for both legs: 600 ms becomes 1.2 seconds, 0.6 per leg.
            this._moveTimelength = (float)( bullet.LogicObject.Root.MoveTimeLength * 2u) * 0.001f;

            if (this._bullet._fromPosition.x > this._bullet._toPosition.x)
            {
                this._direction = false;
            }

            this.CreateMoveSpline(2, _bullet._fromPosition, _bullet._toPosition, this._moveTimelength / 2.0f);
            if (null == this._twDescr)
            {
                OnTweenFinishedBack();
                return false;
            }


            // Completion of the outbound leg goes to OnTweenFinished, which chains the return leg.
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
            // The completed outbound descriptor is reset and cleared before the return leg
            // replaces it.
            if(null!= this._twDescr )
            {
                this._twDescr.reset();
            }
            this._twDescr = null;
            this._twSpline = null;

            this.CreateMoveSpline(3, _bullet._toPosition, _bullet._fromPosition, this._moveTimelength / 2.0f);

            // If the return leg cannot be built, the run ends at once.
            if (null == this._twDescr)
            {
                OnTweenFinishedBack();
            }
            else
            {
                this._twDescr.setOnComplete(new Action(OnTweenFinishedBack));
                this._twDescr.setOnUpdate(new Action<float>(OnTweenUpdate));
            }
        }

        protected void OnTweenFinishedBack()
        {
            if ( null != this._twDescr )
            {
                this._twDescr.reset();
            }
            this._twDescr = null;
            this._twSpline = null;
            this._Finished = true;


            // With _bullet cleared, a later CreateMoveSpline call fails its guard instead of
            // building a tween.
            this._bullet = null;
        }

        override protected void CreateMoveSpline(int dataKeyIndex, Vector3 from, Vector3 to, float time)
        {
            // This guard is needed because OnTweenFinished can call here after the bullet
            // reference is gone.
            if (this._bullet == null || this._bullet.LogicObject == null || this._bullet.LogicObject.Root == null || this._bullet.LogicObject.Visual == null || this._bullet.LogicObject.Visual.Anim == null || this._bullet.LogicObject.Visual.Anim.Resource == null || null == this._bullet.LogicObject.Visual.Anim.Resource.Value )
            {
                OnTweenFinishedBack();
                return;
            }

            base.CreateMoveSpline(dataKeyIndex, from, to, time);
        }
    }
}
