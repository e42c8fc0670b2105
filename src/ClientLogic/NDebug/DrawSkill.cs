/*
 * Draws a magenta outline of a skill's target area for debugging. SkillActionStart records the
 * active skill's target data and shows the drawer, and SkillActionEnd hides it. In between, the
 * caller passes either the caster's position and facing to Draw, or four corner points to
 * DrawTargetAim. The parameterless Draw does nothing, so drawing happens only through those two
 * calls. Initialize takes the drawer's name and must run before the rest.
 */
using ClientLogic.NDebug;
using Logic.NTable.NFlyweight.NBattle;
using System;
using UnityEngine;

namespace ClientLogic.NDebug
{
    /// <summary>
    /// Skill 그리기
    /// </summary>
    public class DrawSkill : IDraw
    {
        /// <summary>
        /// Kept after SkillActionEnd; only the drawer's hidden state stops further drawing.
        /// </summary>
        Logic.NTable.NFlyweight.NBattle.Target.Flyweight target;
        private DebugRectCenterDrawer _debugRect;

        public DrawSkill()
        {
        }

        #region IDraw
        public bool IsOn
        {
            get;
            set;
        }

        public void Initialize(string name)
        {
            // 그리기 클래스
            _debugRect = (DebugRectCenterDrawer)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(@"Debug/DebugRectCenterDrawer", typeof(DebugRectCenterDrawer)));
            _debugRect.Initialize(Color.magenta);
            _debugRect.name = name;
        }

        /// <summary>
        /// Needs a prior Initialize. Afterwards IsActive reports false, so both drawing methods
        /// return early.
        /// </summary>
        public void Terminate()
        {
            UnityEngine.Object.Destroy(_debugRect.gameObject);
            UnityEngine.Object.Destroy(_debugRect);
            _debugRect = null;
        }

        public void Draw()
        {
            
        }

        public void Draw(Vector3 position, bool right)
        {
            if (!IsOn)
            {
                return;
            }
            // 그리기가 아직 실행 중이라면 업데이트
            if (!IsActive())
            {
                return;
            }

            if (null == target)
            {
                return;
            }

            // Each side is either zero or half of MaxWidth. Facing right, DirectionBack sets front
            // and DirectionFront sets back; facing left the flags map directly. Example: MaxWidth
            // 10, facing right, with only DirectionFront set gives front 0 and back 5.
            int front = 0;
            int back = 0;
            if (right)
            {
                if (target.DirectionBack.Value)
                {
                    front = target.MaxWidth.Value / 2;
                }
                if (target.DirectionFront.Value)
                {
                    back = target.MaxWidth.Value / 2;
                }
            }
            else
            {
                if (target.DirectionFront.Value)
                {
                    front = target.MaxWidth.Value / 2;
                }
                if (target.DirectionBack.Value)
                {
                    back = target.MaxWidth.Value / 2;
                }
            }

            // 그린다
            var top = target.UpHeight.Value;
            var bottom = target.DownHeight.Value;
            _debugRect.Draw(front, back, top, bottom, position);
        }

        /// <summary>
        /// targetAim must hold at least four points. Each of indices 0 to 3 is passed twice to the
        /// eight-argument Draw overload.
        /// </summary>
        public void DrawTargetAim(Vector2[] targetAim)
        {
            if (!IsOn)
            {
                return;
            }
            // 그리기가 아직 실행 중이라면 업데이트
            if (!IsActive())
            {
                return;
            }

            if (null == target)
            {
                return;
            }

            var front_up = targetAim[0];
            var upper_front = targetAim[1];
            var upper_back = targetAim[1];
            var back_up = targetAim[2];
            var back_down = targetAim[2];
            var down_back = targetAim[3];
            var front_down = targetAim[0];
            var down_front = targetAim[3];

            // 그린다
            _debugRect.Draw(back_down, down_back, front_up, upper_front, front_down, down_front, upper_back, back_up);
        }

        public bool IsActive()
        {
            if (null != _debugRect)
            {
                return _debugRect.gameObject.activeSelf;
            }
            return false;
        }

        public void SetActive(bool isActive)
        {
            if (null != _debugRect)
            {
                _debugRect.gameObject.SetActive(isActive);
            }
        }
        #endregion

        /// <summary>
        /// Ignored while IsOn is false, so no target is stored and the drawer stays hidden.
        /// </summary>
        public void SkillActionStart(Logic.NTable.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight skill)
        {
            if (!IsOn)
            {
                return;
            }

            target = skill.Active.Target;
            SetActive(true);
        }
        /// <summary>
        /// Hides the drawer but keeps target. If IsOn was switched off after the start, this
        /// returns without hiding, so the drawer stays active.
        /// </summary>
        public void SkillActionEnd()
        {
            if (!IsOn)
            {
                return;
            }
            SetActive(false);
        }
    }
}
