/*
 * Draws a debug queue of wave shots received as SN_DebugWaveShot data, one wave at a time, as a
 * yellow rectangle. Start appends an entry and shows the two drawers. Draw is then called
 * repeatedly: it takes the first wave of the first entry, drops it once the server tick passes its
 * end, and hides both drawers when the queue empties. The green origin drawer is never drawn here;
 * its visibility serves as the running flag that Draw checks. Initialize must run before any other
 * call, and Terminate releases both drawers.
 */
using ClientLogic.NDebug;
using static Logic.Static;
using Logic.NProtocol.NState.NRun.NResult;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ClientLogic.NDebug
{
    /// <summary>
    /// 서버에서 받은 워닝 그리기
    /// </summary>
    public class DrawDebugWaveShot : IDraw
    {
        private float accum;
        private ulong startTick;

        /// <summary>
        /// Queue of pending shots. Index 0 is the one being drawn, and each entry's waveList is
        /// consumed front to back as its waves expire.
        /// </summary>
        public List<SN_DebugWaveShot.Data> datalist = new List<SN_DebugWaveShot.Data>();

        /// <summary>
        /// Both drawers are instances of the same prefab loaded from Resources, told apart only by
        /// colour and name.
        /// </summary>
        private DebugRectCenterDrawer _debugRectOrigin;
        private DebugRectCenterDrawer _debugRectWaveform;

        public DrawDebugWaveShot()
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
            _debugRectOrigin.Initialize(Color.green);
            _debugRectOrigin.name = "DrawSelectOrigin";

            _debugRectWaveform = (DebugRectCenterDrawer)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(@"Debug/DebugRectCenterDrawer", typeof(DebugRectCenterDrawer)));
            _debugRectWaveform.Initialize(Color.yellow);
            _debugRectWaveform.name = "DrawSelectWaveform";
        }

        /// <summary>
        /// Both drawers are dereferenced, so this must follow Initialize. Afterwards the fields are
        /// null, IsActive reports false, and Draw stops.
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

        /// <summary>
        /// Empties the queue without hiding the drawers. The next Draw that gets past the IsOn and
        /// active checks finds zero entries and hides them.
        /// </summary>
        public void Clear()
        {
            datalist.Clear();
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

            // 표시할 것이 없다면 
            if (datalist.Count == 0)
            {
                SetActive(false);
                return;
            }
            var data = datalist.ElementAt(0);
            // An entry whose waves are all used up is dropped here. The following entry is handled
            // on the next call, not this one.
            if (data.waveList.Count == 0)
            {
                datalist.RemoveAt(0);
                return;
            }

            var serverTick = Entity.ServerTick;
            var wave = data.waveList.ElementAt(0);
            // A wave lasts from its tick through tick + toTimeLength inclusive. With tick 100 and
            // toTimeLength 20 it is still drawn at server tick 120 and removed at 121. Only one
            // expired wave is removed per call, and if that empties the entry, this call draws
            // nothing.
            if (wave.tick + (ulong)wave.toTimeLength < serverTick)
            {
                data.waveList.RemoveAt(0);
                if (data.waveList.Count == 0)
                {
                    return;
                }
                wave = data.waveList.ElementAt(0);
            }

            Vector3 position = new Vector3(data.fromX, data.fromY); // 시작 타일 위치
            bool right = data.direction;
            int distance = Math.Abs(wave.toDistance - wave.fromDistance); // 길이
            int width_up = 0;
            int width_down = 0;
            int height_up = 0;
            int height_down = 0;

            // 수직
            if (data.vertical)
            {
                if (data.verticalUp)
                {
                    position.y += wave.fromDistance; // 위치 갱신
                    height_up = distance; // 길이(aim height_up 적용)
                }
                else
                {
                    position.y -= wave.fromDistance; // 위치 갱신
                    height_down = distance; // 길이(aim height_up 적용)
                }

                // In a vertical shot the sideways widths come from the wave's rectUpHeight and
                // rectDownHeight, swapped when direction is false.
                if (right)
                {
                    width_up = wave.rectUpHeight;
                    width_down = wave.rectDownHeight;
                }
                else
                {
                    width_up = wave.rectDownHeight;
                    width_down = wave.rectUpHeight;
                }
            }
            // 수평
            else
            {
                // Example: fromDistance 2 and toDistance 5 give distance 3. Facing right, the
                // anchor moves 2 along x, width_up becomes 3 and width_down stays 0.
                if (right)
                {
                    position.x += wave.fromDistance; // 위치 갱신
                    width_up = distance; // 길이(aim width_up 적용)
                }
                else
                {
                    position.x -= wave.fromDistance; // 위치 갱신
                    width_down = distance; // 길이(aim width_up 적용)
                }
                height_up = wave.rectUpHeight;
                height_down = wave.rectDownHeight;
            }

            // Arguments go as width_down, width_up, height_up, height_down. Along the firing axis
            // only one of the pair is non-zero.
            _debugRectWaveform.Draw(width_down, width_up, height_up, height_down, position);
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
        /// Each drawer is switched only when its activeInHierarchy differs from the request. A null
        /// drawer, before Initialize or after Terminate, is skipped.
        /// </summary>
        public void SetActive(bool isActive)
        {
            if (null != _debugRectOrigin && isActive != _debugRectOrigin.gameObject.activeInHierarchy)
            {
                _debugRectOrigin.gameObject.SetActive(isActive);
            }
            if (null != _debugRectWaveform && isActive != _debugRectWaveform.gameObject.activeInHierarchy)
            {
                _debugRectWaveform.gameObject.SetActive(isActive);
            }
        }
        #endregion

        /// <summary>
        /// Entries are queued only while IsOn is true; a shot arriving while off is discarded, not
        /// held.
        /// </summary>
        public void Start(SN_DebugWaveShot.Data data)
        {
            if (!IsOn)
            {
                return;
            }

            datalist.Add(data);
            SetActive(true);
        }
    }
}
