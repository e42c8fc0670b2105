/*
 * Draws, for debugging, the area picked by a battle result's select command. Start records the
 * start tick, the select data and the target, and turns on a blue origin drawer and a red waveform
 * drawer. Each Draw works out the waveform rectangle from the attacker's position and facing, or a
 * triangle when the origin rect asks for one. Once startTick + toTimeLength is reached it hides
 * both drawers and clears the target. Only one selection is held at a time, so a new Start
 * replaces the previous one.
 */
using ClientLogic.NDebug;
using static Logic.Static;
using Logic.NTable.NFlyweight.NBattle;
using Logic.NTable.NFlyweight.NBattle.NResult;
using System;
using UnityEngine;

namespace ClientLogic.NDebug
{
    /// <summary>
    /// 선택 영역 그리기
    /// </summary>
    public class DrawSelect : IDraw
    {
        private ulong startTick;
        /// <summary>
        /// Stored by Start and read on each Draw; it is meaningful only while targetRef has a
        /// value.
        /// </summary>
        private Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select select;
        /// <summary>
        /// Nullable so Draw can tell "no selection" from a pending one. Draw clears it when the
        /// selection's time runs out.
        /// </summary>
        private Logic.NFeature.NResult.Target? targetRef;

        private DebugRectCenterDrawer _debugRectOrigin;
        private DebugRectCenterDrawer _debugRectWaveform;

        public DrawSelect()
        {
        }

        #region IDraw
        public bool IsOn
        {
            get;
            set;
        }

        public void Initialize()
        {
            // 그리기 클래스
            _debugRectOrigin = (DebugRectCenterDrawer)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(@"Debug/DebugRectCenterDrawer", typeof(DebugRectCenterDrawer)));
            _debugRectOrigin.Initialize(Color.blue);
            _debugRectOrigin.name = "DrawSelectOrigin";

            _debugRectWaveform = (DebugRectCenterDrawer)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(@"Debug/DebugRectCenterDrawer", typeof(DebugRectCenterDrawer)));
            _debugRectWaveform.Initialize(Color.red);
            _debugRectWaveform.name = "DrawSelectWaveform";
        }

        /// <summary>
        /// Both drawers are dereferenced, so Initialize must have run. Afterwards IsActive returns
        /// false and Draw does nothing until Initialize runs again.
        /// </summary>
        public void Terminate()
        {
            UnityEngine.Object.Destroy(_debugRectOrigin.gameObject);
            UnityEngine.Object.Destroy(_debugRectOrigin);
            _debugRectOrigin = null;

            UnityEngine.Object.Destroy(_debugRectWaveform.gameObject);
            UnityEngine.Object.Destroy(_debugRectWaveform);
            _debugRectWaveform = null;
        }

        public void Draw()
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

            if (null == targetRef)
            {
                return;
            }
            Logic.NFeature.NResult.Target target = targetRef.Value;

            // 웨이브폼 체크 시작
            BinarySelect binarySelectOrigin = select.origin;
            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select.WaveForm binarySelectWaveform = select.waveForm;
            // The shape starts fromDistance from the attacker along its facing, or vertically when
            // Vertical.use is set, and extends for the absolute difference between toDistance and
            // fromDistance.
            Vector3 position = target.AttackerPosition; // 시작 타일 위치
            bool right = target.AttackerDirection; // true(오른쪽) or false(왼쪽)
            int distance = Math.Abs(binarySelectWaveform.toDistance - binarySelectWaveform.fromDistance); // 길이
            int width_up = 0;
            int width_down = 0;
            int height_up = 0;
            int height_down = 0;

            // 수직
            if (target.Vertical.use)
            {
                if (target.Vertical.up)
                {
                    position.y += binarySelectWaveform.fromDistance; // 위치 갱신
                    height_up = distance; // 길이(aim height_up 적용)
                }
                else
                {
                    position.y -= binarySelectWaveform.fromDistance; // 위치 갱신
                    height_down = distance; // 길이(aim height_up 적용)
                }

                // In vertical mode the sideways extents come from the origin rect's UpHeight and
                // DownHeight, swapped when the attacker faces left.
                if (right)
                {
                    width_up = binarySelectOrigin.Rect.UpHeight;
                    width_down = binarySelectOrigin.Rect.DownHeight;
                }
                else
                {
                    width_up = binarySelectOrigin.Rect.DownHeight;
                    width_down = binarySelectOrigin.Rect.UpHeight;
                }
            }
            // 수평
            else
            {
                // Example: facing right with fromDistance 1, toDistance 4, UpHeight 2 and
                // DownHeight 1 moves x by 1 and gives width_up 3, width_down 0, height_up 2 and
                // height_down 1.
                if (right)
                {
                    position.x += binarySelectWaveform.fromDistance; // 위치 갱신
                    width_up = distance; // 길이(aim width_up 적용)
                }
                else
                {
                    position.x -= binarySelectWaveform.fromDistance; // 위치 갱신
                    width_down = distance; // 길이(aim width_up 적용)
                }
                height_up = binarySelectOrigin.Rect.UpHeight;
                height_down = binarySelectOrigin.Rect.DownHeight;
            }

            // The triangle path ignores width_up and width_down. It lifts the anchor by
            // TrianglePositionUp and passes half the rect width, negated when facing left, along
            // with the two heights.
            if (select.origin.Rect.IsTriangle)
            {
                position.y += select.origin.Rect.TrianglePositionUp;
                _debugRectWaveform.DrawTriangle(right ? (select.origin.Rect.Width / 2) : -(select.origin.Rect.Width / 2), height_up, height_down, position);
            }
            else
            {
                _debugRectWaveform.Draw(width_down, width_up, height_up, height_down, position);
            }


            // 그리기 끝
            var endTick = startTick + (ulong)binarySelectWaveform.toTimeLength;
            if (endTick <= Entity.ServerTick)
            {
                SetActive(false);
                targetRef = null;
            }
        }

        public bool IsActive()
        {
            if (null != _debugRectOrigin)
            {
                return _debugRectOrigin.gameObject.activeSelf;
            }
            return false;
        }

        /// <summary>
        /// Unlike the wave-shot drawer, this sets both drawers' state without comparing it first;
        /// null drawers are skipped.
        /// </summary>
        public void SetActive(bool isActive)
        {
            if (null != _debugRectOrigin)
            {
                _debugRectOrigin.gameObject.SetActive(isActive);
            }
            if (null != _debugRectWaveform)
            {
                _debugRectWaveform.gameObject.SetActive(isActive);
            }
        }
        #endregion

        /// <summary>
        /// There is no IsOn check here, so the selection is stored and the drawers activated even
        /// while off. Draw returns early until IsOn is true, while the end tick keeps counting from
        /// tick.
        /// </summary>
        public void Start(ulong tick, Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.Command.Select select, Logic.NFeature.NResult.Target target)
        {
            startTick = tick;
            this.select = select;
            this.targetRef = target;
            SetActive(true);
        }
    }
}
