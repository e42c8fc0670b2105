/*
 * Builds and owns the game's layered Unity cameras: the constructor instantiates nine camera
 * prefabs from Resources, sizes them through SetSize, orders them by depth from the layer table
 * and attaches a post-effect component to the world forward camera. SetSize, and ChangeCameraDepth
 * which ends in it, derive one orthographic size from the saved Default_Option_2 option, repair it
 * when it is too small, clamp it to the CameraSize range, apply it to the six world, HUD and
 * effect cameras and recompute CameraOffset, then post the inputs to a log endpoint.
 * ChangeCameraSize applies a given size the same way without touching the saved option. SetFocus
 * records a clamped move from the current game camera position to an offset target, which callers
 * read back through GetFocus until ClearFocusData. The PostFx methods pass gray, mask and leave
 * requests on to every registered PostFx.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NBase.NFileCache.NFunction;
using NBase.NFileCache.NFeature;

using ClientLogic.NXml;

using Common;

namespace NGameObject.NObject.NField
{
    public class Camera
    {
        /// <summary>
        /// Snapshot of a timed camera move filled by SetFocus: fromPosition is the game camera
        /// position at the call, toPosition the offset and boundary-clamped target, and timeAccum
        /// restarts at zero. GetFocus returns this same instance, not a copy, so changes a caller
        /// makes to it are seen here.
        /// </summary>
        public class FocusData
        {
            public bool active;
            public Vector3 fromPosition;
            public Vector3 toPosition;
            public float timeAccum;
            public float focusTimeLength;
            public bool finishToClose;
        }

        /// <summary>
        /// Shake settings exposed through the Shake property; this class creates it with Shaking
        /// false, EndTime at DateTime.MinValue and move bounds of -3 to 3 on each axis, and does
        /// not change it itself.
        /// </summary>
        public class ShakeData
        {
            public bool Shaking;
            public DateTime EndTime = DateTime.MinValue;
            public float LeftMove = -3f;
            public float RightMove = 3f;
            public float TopMove = -3f;
            public float BottomMove = 3f;
        }

        private readonly Table createOptionTable;

        public enum ESort
        {
            Zoom, Battle,
        }

        public enum EMoving
        {
            Follow, Focus,
        }

        public enum ELookDirection
        {
            Left, Right, Center,
        }

        /// <summary>
        /// Contract for StateTree entries; Update reports through its out flag whether the state
        /// has finished.
        /// </summary>
        public interface IState
        {
            ESort Sort { get; }

            void Finish();
            void Update(out bool finish);
        }

        // Camera Focus 상태
        private FocusData focusData = new FocusData();
        private ShakeData _shake = new ShakeData();
        /// <summary>
        /// Keyed by ESort, so Add throws for a second state of the same sort while the indexer
        /// replaces it; StateTree returns this very dictionary, which is how outside code adds and
        /// removes states.
        /// </summary>
        private global::System.Collections.Generic.Dictionary<ESort, IState> stateTree = new global::System.Collections.Generic.Dictionary<ESort, IState>();

        public global::System.Collections.Generic.Dictionary<ESort, IState> StateTree { get { return stateTree; } }

        // 카메라 클래스...
        public Camera()
        {
            // 게임 Camera 설정
            this.GameCamera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/PC_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // 월드 Camera 설정
            this.WorldCamera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/World_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // 월드 Forward Camera 설정
            this.WorldForwardCamera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/World_Forward_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // 유저 Hud Camera 설정
            this.HudCamera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/Hud_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // 이펙트 Camera 설정
            this.EffectCamera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/Effect_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // 이펙트 Backward Camera 설정
            this.EffectBackwardCamera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/Effect_Backward_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // UI0 Forward Camera 설정
            this.UIForward0Camera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/UI_Forward_0_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // UI1 Forward Camera 설정
            this.UIForward1Camera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/UI_Forward_1_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // UI Forward Camera 설정
            this.UIForward2Camera = (UnityEngine.Object.Instantiate(Resources.Load("Camera/UI_Forward_2_Camera")) as GameObject).GetComponent<UnityEngine.Camera>();

            // Must run after all cameras exist because it writes their orthographic sizes; passing
            // true also calls Screen.SetResolution, so constructing a Camera switches the screen
            // to the computed full-screen resolution.
            this.SetSize(true);
            this.LookTarget = null;
            this.LookDirection = (byte)ELookDirection.Center;
            this.BaseOffset = new Vector2 (0, 150);
            this.Offset = Vector2.zero;
            this.isTargetJumped = false;
            this.RevisionOffset = false;
            this.ResetAction = false;
            this.ResetCamera = true;
            this.TempCameraPosVal = Vector2.zero;

            // 카메라의 depth 설정
            this.SetCameraDepth(this.GameCamera);
            this.SetCameraDepth(this.WorldCamera);
            this.SetCameraDepth(this.WorldForwardCamera);
            this.SetCameraDepth(this.HudCamera);
            this.SetCameraDepth(this.EffectCamera);
            this.SetCameraDepth(this.EffectBackwardCamera);
            this.SetCameraDepth(this.UIForward0Camera);
            this.SetCameraDepth(this.UIForward1Camera);
            this.SetCameraDepth(this.UIForward2Camera);

            // Only the world forward camera is registered, so the PostFx methods below act on that
            // camera alone; PostFxList already exists here because field initializers run before
            // the constructor body.
            this.RegistPostFx(this.WorldForwardCamera);
        }

        /// <summary>
        /// Uses the focus duration from XmlData.Camera.FocusTimeLength.
        /// </summary>
        public void SetFocus(Vector3 toPosition, bool finishToClose)
        {
            this.SetFocus(toPosition, finishToClose, ClientLogic.NXml.XmlData.Camera.FocusTimeLength);
        }

        /// <summary>
        /// Starts a new focus, overwriting any running one. The target gets CameraOffset added and
        /// z fixed at -200, then CalcBoundary clamps it against the visible width and height at the
        /// current orthographic size; for example target (100, 50) with offset (0, 75) becomes
        /// (100, 125, -200) before clamping.
        /// </summary>
        public void SetFocus(Vector3 toPosition, bool finishToClose, float focusTimeLength)
        {
            this.focusData.active = true;
            this.focusData.fromPosition = this.GameCamera.transform.position;
            this.focusData.timeAccum = 0f;
            this.focusData.focusTimeLength = focusTimeLength;
            this.focusData.finishToClose = finishToClose;

            this.focusData.toPosition = toPosition;
            this.focusData.toPosition.x += CameraOffset.x;
            this.focusData.toPosition.y += CameraOffset.y;
            this.focusData.toPosition.z = -200;

            NGameProcess.NField.NFunction.Camera.CalcBoundary(this.GameCamera.orthographicSize, this.PixelWidth, this.PixelHeight, ref this.focusData.toPosition);
        }

        /// <summary>
        /// Returns null while no focus is active; otherwise the shared FocusData instance.
        /// </summary>
        public FocusData GetFocus()
        {
            if (false == this.focusData.active)
            {
                return null;
            }

            return this.focusData;
        }

        /// <summary>
        /// Only the active flag is cleared; positions and timers keep their values until the next
        /// SetFocus overwrites them.
        /// </summary>
        public void ClearFocusData()
        {
            this.focusData.active = false;
        }

        public ShakeData Shake { get { return _shake; } }

        public UnityEngine.Camera GameCamera { get; set; }
        //월드 카메라
        public UnityEngine.Camera WorldCamera { get; set; }
        public UnityEngine.Camera WorldForwardCamera { get; set; }
        //옵션에 따른 HUD 매니저 적용을 위한 HUD카메라 생성.
        public UnityEngine.Camera HudCamera { get; set; }
        //월드보다 위쪽에 보여져야 하는 이펙트들을 위한 카메라
        public UnityEngine.Camera EffectCamera { get; set; }
        //월드보다 아래쪽에 보여져야 하는 .....
        public UnityEngine.Camera EffectBackwardCamera { get; set; }
        //!< UI 편집용 카메라 Background Loading Image 등
        public UnityEngine.Camera UIForward0Camera { get; set; }
        //!< UI 편집용 카메라 UI Forward
        public UnityEngine.Camera UIForward1Camera { get; set; }
        //!< UI 편집용 카메라 Title 하단 Forward
        public UnityEngine.Camera UIForward2Camera { get; set; }


        public Agent LookTarget { get; set; }
        public byte LookDirection { get; set; }
        public Vector2 BaseOffset { get; set; }
        public Vector2 Offset { get; set; }
        public Vector2 Position { get; set; }
        /// <summary>
        /// Set by SetSize and ChangeCameraSize; SetFocus adds it to every focus target.
        /// </summary>
        public Vector2 CameraOffset { get; set; }
        public Vector2 TempCameraPosVal { get; set; }
        public bool isTargetJumped { get; set; }
        public bool RevisionOffset { get; set; }

        /// <summary>
        /// Visible width in world units: the orthographic half height times the screen aspect,
        /// doubled; with size 240 on a 1920x1080 screen that is 240 * 1.778 * 2, about 853.3.
        /// </summary>
        public float PixelWidth
        {
            get
            {
                return this.GameCamera.orthographicSize * (Screen.width / (float)Screen.height) * 2.0f;
            }
        }

        /// <summary>
        /// This is the visible height in world units, twice the orthographic half height; with
        /// size 240 it is 480.
        /// </summary>
        public float PixelHeight
        {
            get
            {
                return this.GameCamera.orthographicSize * 2.0f;
            }
        }

        /// <summary>
        /// Write-only and changes GameCamera alone; the other cameras keep their size and
        /// CameraOffset is not recomputed, unlike ChangeCameraSize.
        /// </summary>
        public float FOV
        {
            set { this.GameCamera.orthographicSize = value; }
        }

        public ulong LastUpdateTick { get; set; }
        public bool FollowingX { get; set; }
        public bool FollowingY { get; set; }
        public float FollowingDestY { get; set; }
        public bool ResetCamera { get; set; }
        public bool ResetAction { get; set; }
        public Vector3 LastAgentPosition { get; set; }
        public int CameraSizeDivisionCount { get; set; }

        /// <summary>
        /// A saved value below CameraSize.Min is treated as unusable and replaced by one computed
        /// from the screen height, which is written back and saved before being read again. The
        /// result is then clamped to Min..Max, the screen resolution is changed when requested, six
        /// cameras get the size and CameraOffset is recomputed.
        /// </summary>
        private void SetSize(bool SetResolution = false)
        {
            Table optionTable = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            float optionValue = float.Parse(NBase.NFileCache.NFunction.Config.GetCell(optionTable, "Default_Option_2"));

            int initialValue = SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;
            float integerValue = 0f;

            //저장값이 포함된 분할을 할 수 없는 이상 값을 가져온 경우
            if (optionValue < (float)ClientLogic.NXml.CameraSize.Min)
            {
                initialValue = SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;

                float value = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;
                float division8 = 0;
                float division24 = 0;

                // Finds the largest even divisor that keeps ScreenHeight / divisor at or above
                // Min, stepping back once the quotient drops below; it stays 0 when the height is
                // not above Min or when half the height is already below Min, and it is used only
                // for that zero check.
                while (value > (float)ClientLogic.NXml.CameraSize.Min)
                {
                    division8 += 2   ;
                    value = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight / division8;

                    if (value < (float)ClientLogic.NXml.CameraSize.Min)
                    {
                        division8 -= 2;
                        break;
                    }
                }

                value = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;

                // Finds the smallest even divisor that brings ScreenHeight / divisor to Max or
                // below; with a height of 1080 and a Max of 300 it tries 2 (540), then 4 (270),
                // and stops at 4. It stays 0 when the height is already within Max, in which case
                // the raw height is used.
                while (value > (float)ClientLogic.NXml.CameraSize.Max)
                {
                    division24 += 2;
                    value = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight / division24;
                }

                //범위 안에 들어 가지 않는다면. 즉 division8, division24 중 0이 하나라도 있다면... 원본 그대로 출력 해버린다.
                if(division8 == 0 || division24 == 0)
                    integerValue = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;
                else
                    integerValue = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight / division24;

                //저장번호가 이상한 상황이라면 바꾸어 저장해준다.
                Logic.NConfig.Static.NService.Option.Default_Option_2 = (int)integerValue;

                // The computed value was truncated to an int before storing, so 166.67 would be
                // saved as "166"; Save runs before the cell is parsed again below.
                NBase.NFileCache.NFunction.Config.SetCell(optionTable, "Default_Option_2", new Cell("Value", Logic.NConfig.Static.NService.Option.Default_Option_2.ToString()));
                NBase.NFileCache.NFunction.Saver.Save(true);

                optionValue = float.Parse(NBase.NFileCache.NFunction.Config.GetCell(optionTable, "Default_Option_2"));
            }

            // The stored or repaired option replaces whatever was computed above and is then
            // clamped into Min..Max, so a height fallback that is still below Min ends up at Min
            // here.
            integerValue = optionValue;

            if (integerValue > (float)ClientLogic.NXml.CameraSize.Max)
            {
                integerValue = (float)ClientLogic.NXml.CameraSize.Max;
            }
            else if (integerValue < (float)ClientLogic.NXml.CameraSize.Min)
            {
                integerValue = (float)ClientLogic.NXml.CameraSize.Min;
            }

            float resolutionWidth = 0;
            //우리 게임 해상도의 좌표는 2 또는 내가 정한 자리에서 2에 대해 나머지 1이 나오는 수를 구해준다
            //주어진 구간이 나오지 않는 수치에서 입력값을 찾아 해상도를 수정해준다.
            float inputHeight = integerValue;
            // inputHeight becomes the largest even multiple of the size that fits in the screen
            // height, or the size itself when even twice it does not fit: size 240 on a 1080
            // screen tries 480 and 960, stops before 1440 and keeps 960.
            for (float multiple = 2; integerValue * multiple <= SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight ; multiple += 2) 
            {
                inputHeight = integerValue * multiple;
            }

            // Width for that height at the screen's aspect, rounded; an odd result is moved by one
            // to an even width, e.g. 960 * 1920 / 1080 = 1706.67 rounds to 1707 and becomes 1706.
            resolutionWidth = Mathf.Round(inputHeight * ((float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenWidth / (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight));
            if(resolutionWidth % 2 == 1)
            {
                if (inputHeight * ((float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenWidth / (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight) / 1 > 0.5f)
                {
                    resolutionWidth--;
                }
                else
                {
                    resolutionWidth++;
                }
            }

            if (true == SetResolution)
            {
                // Since inputHeight is an even multiple 2k of the size and the view spans twice
                // the size vertically, one world unit covers k whole pixels vertically at this
                // resolution.
                Screen.SetResolution((int)resolutionWidth, (int)inputHeight, true);
            }

            // The three UI cameras keep their prefab sizes.
            this.GameCamera.orthographicSize = integerValue;
            this.WorldCamera.orthographicSize = integerValue;
            this.WorldForwardCamera.orthographicSize = integerValue;
            this.HudCamera.orthographicSize = integerValue;
            this.EffectCamera.orthographicSize = integerValue;
            this.EffectBackwardCamera.orthographicSize = integerValue;

            // The XML y offset scales with the size relative to 240, so size 480 doubles it and
            // 240 leaves it unchanged; both parts are rounded to whole units.
            this.CameraOffset = new Vector2(Mathf.Round(ClientLogic.NXml.XmlData.Camera.BaseOffset.x), Mathf.Round(ClientLogic.NXml.XmlData.Camera.BaseOffset.y * (integerValue / 240)));

            // Logs the screen height and the option value as read or repaired, before clamping,
            // through a coroutine on the root MonoBehaviour.
            NBase.Static.Instance.RootMonoBehaviour.StartCoroutine(CameraSetLog(initialValue.ToString(), optionValue.ToString()));
        }

        /// <summary>
        /// Posts the two values as a small JSON object with a JSON content type and yields until
        /// the request completes; the response is not read.
        /// </summary>
        IEnumerator CameraSetLog(string screenSize, string option_2)
        {
            string Url = "http://livelog.example/mobile.CameraSetLog";

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers["Content-Type"] = "application/json";
            
            string jsonStr = "{"
            + " \"ScreenSize\":\"" + screenSize + "\","
            + " \"option_2\":\"" + option_2 + "\""
            + "}";

            byte[] formData = global::System.Text.Encoding.UTF8.GetBytes(jsonStr);

            WWW www = new WWW(Url, formData, headers);
            yield return www;
        }

        /// <summary>
        /// Instantiated objects carry a "(Clone)" suffix, which is stripped so the name matches the
        /// prefab key in Layer.DicLayer; cameras without an entry get depth 0. Unity draws higher
        /// depths later, so this table sets the stacking order of the layers.
        /// </summary>
        private void SetCameraDepth(UnityEngine.Camera camera)
        {
            string sourceName = camera.name.Replace("(Clone)", string.Empty);
            if (true == ClientLogic.NXml.Layer.DicLayer.ContainsKey(sourceName))
            {
                camera.depth = (float)ClientLogic.NXml.Layer.DicLayer[sourceName];
            }
            else
            {
                camera.depth = 0f;
            }
        }

        /// <summary>
        /// Runs the same check and repair of Default_Option_2 as SetSize, then calls SetSize, which
        /// reads, clamps and applies the option again; it returns true once that has happened.
        /// </summary>
        public bool ChangeCameraDepth(bool SetResolution = false)
        {
            Table optionTable = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");
            float optionValue = float.Parse(NBase.NFileCache.NFunction.Config.GetCell(optionTable, "Default_Option_2"));

            int initialValue = SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;
            float integerValue = 0f;

            //저장값이 포함된 분할을 할 수 없는 이상 값을 가져온 경우
            if (optionValue < (float)ClientLogic.NXml.CameraSize.Min)
            {
                initialValue = SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;

                float value = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;
                float division8 = 0;
                float division24 = 0;

                while (value > (float)ClientLogic.NXml.CameraSize.Min)
                {
                    division8 += 2;
                    value = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight / division8;

                    if (value < (float)ClientLogic.NXml.CameraSize.Min)
                    {
                        division8 -= 2;
                        break;
                    }
                }

                value = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;

                while (value > (float)ClientLogic.NXml.CameraSize.Max)
                {
                    division24 += 2;
                    value = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight / division24;
                }

                //범위 안에 들어 가지 않는다면. 즉 division8, division24 중 0이 하나라도 있다면... 원본 그대로 출력 해버린다.
                if (division8 == 0 || division24 == 0)
                    integerValue = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;
                else
                    integerValue = (float)SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight / division24;

                //저장번호가 이상한 상황이라면 바꾸어 저장해준다.
                Logic.NConfig.Static.NService.Option.Default_Option_2 = (int)integerValue;

                NBase.NFileCache.NFunction.Config.SetCell(optionTable, "Default_Option_2", new Cell("Value", Logic.NConfig.Static.NService.Option.Default_Option_2.ToString()));
                NBase.NFileCache.NFunction.Saver.Save(true);

                optionValue = float.Parse(NBase.NFileCache.NFunction.Config.GetCell(optionTable, "Default_Option_2"));
            }

            integerValue = optionValue;

            if (integerValue > ClientLogic.NXml.CameraSize.Max)
            {
                integerValue = ClientLogic.NXml.CameraSize.Max;
            }
            else if (integerValue < ClientLogic.NXml.CameraSize.Min)
            {
                integerValue = ClientLogic.NXml.CameraSize.Min;
            }

            if (integerValue > ClientLogic.NXml.CameraSize.Max)
                return false;

            // SetResolution is passed through, so the screen is resized only when the caller asks.
            SetSize(SetResolution);

            return true;
        }

        /// <summary>
        /// Applies the given size, clamped to Min..Max, to the same six cameras SetSize uses and
        /// recomputes CameraOffset with a float ratio, so size 360 gives BaseOffset.y * 1.5; the
        /// saved option and the screen resolution stay unchanged.
        /// </summary>
        public void ChangeCameraSize(int size)
        {
            int inputSize = SingletonMonoBehaviour<NHandler.Main>.Instance.ScreenHeight;
            if(size > ClientLogic.NXml.CameraSize.Max)
            {
                size = ClientLogic.NXml.CameraSize.Max;
            }
            else if(size < ClientLogic.NXml.CameraSize.Min)
            {
                size = ClientLogic.NXml.CameraSize.Min;
            }
            
            GameCamera.orthographicSize = size;
            WorldCamera.orthographicSize = size;
            WorldForwardCamera.orthographicSize = size;
            HudCamera.orthographicSize = size;
            EffectCamera.orthographicSize = size;
            EffectBackwardCamera.orthographicSize = size;

            CameraOffset = new Vector2(Mathf.Round(ClientLogic.NXml.XmlData.Camera.BaseOffset.x), Mathf.Round(ClientLogic.NXml.XmlData.Camera.BaseOffset.y * (size / 240f)));
        }

        /// <summary>
        /// Reuses a PostFx already on the camera or adds one, starts it disabled and records it in
        /// PostFxList.
        /// </summary>
        private void RegistPostFx(UnityEngine.Camera cam)
        {
            if (null == cam)
            {
                return;
            }

            ClientLogic.Fx.PostFx pf = cam.GetComponent<ClientLogic.Fx.PostFx>();
            if (null == pf)
            {
                pf = cam.gameObject.AddComponent<ClientLogic.Fx.PostFx>();
            }

            pf.enabled = false;

            PostFxList.Add(pf);
        }

        List<ClientLogic.Fx.PostFx> PostFxList = new List<ClientLogic.Fx.PostFx>();

        /// <summary>
        /// Skips null entries, which also covers destroyed components because Unity objects compare
        /// equal to null once destroyed.
        /// </summary>
        public void OnEnterPostFxGray(float fadeTime)
        {
            if (null == this.PostFxList)
            {
                return;
            }

            for (int i = 0; i < this.PostFxList.Count; ++i)
            {
                ClientLogic.Fx.PostFx pf = this.PostFxList[i];
                if (null == pf)
                {
                    continue;
                }

                pf.OnEnterGray(fadeTime, false, 0f);
            }
        }

        /// <summary>
        /// Same loop as OnEnterPostFxGray, passing the mask texture path along with the fade time.
        /// </summary>
        public void OnEnterPostFxMask(float fadeTime, string texturePath)
        {
            if (null == this.PostFxList)
            {
                return;
            }

            for (int i = 0; i < this.PostFxList.Count; ++i)
            {
                ClientLogic.Fx.PostFx pf = this.PostFxList[i];
                if (null == pf)
                {
                    continue;
                }

                pf.OnEnterMask(fadeTime, texturePath, false, 0f);
            }
        }

        /// <summary>
        /// Ends one kind of effect on every registered PostFx.
        /// </summary>
        public void OnLeavePostFx(ClientLogic.Fx.IPostFx.EPostFx ePostFx, float fadeTime)
        {
            if (null == this.PostFxList)
            {
                return;
            }

            for (int i = 0; i < this.PostFxList.Count; ++i)
            {
                ClientLogic.Fx.PostFx pf = this.PostFxList[i];
                if (null == pf)
                {
                    continue;
                }

                pf.OnLeave(ePostFx, fadeTime);
            }
        }

        /// <summary>
        /// Ends all effects on every registered PostFx with the given fade time.
        /// </summary>
        public void OnLeavePostFxAll(float fadeTime)
        {
            if (null == this.PostFxList)
            {
                return;
            }

            for (int i = 0; i < this.PostFxList.Count; ++i)
            {
                ClientLogic.Fx.PostFx pf = this.PostFxList[i];
                if (null == pf)
                {
                    continue;
                }

                pf.OnLeaveAll(fadeTime);
            }
        }
    }
}
