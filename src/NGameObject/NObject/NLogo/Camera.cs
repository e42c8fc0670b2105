using System;
using System.Collections.Generic;

namespace NGameObject.NObject.NLogo
{
    /// <summary>
    /// 로비 카메라 객체
    /// </summary>
    public class Camera
    {
        private float pixelWidth = 0f;
        private float pixelHeight = 0f;
        // 각 상태를 가진다.
        private Dictionary<Camera.ESort, Camera.IState> stateTree = new Dictionary<Camera.ESort, Camera.IState>();

        /// <summary>
        /// 상태 목록 레퍼런스. ESort 인덱스
        /// </summary>
        public Dictionary<Camera.ESort, Camera.IState> StateTree
        {
            get { return this.stateTree; }
        }

        public Camera()
        {
            // This instantiates the "Camera/Camera" prefab from Resources, which must carry a
            // Camera.
            GameCamera = (UnityEngine.Object.Instantiate(UnityEngine.Resources.Load("Camera/Camera")) as UnityEngine.GameObject).GetComponent<UnityEngine.Camera>();
            LookTarget = null;
            LookDirection = (byte)Camera.ELookDirection.Center;
            BaseOffset = new UnityEngine.Vector2(0f, 150f);
            Offset = new UnityEngine.Vector2();
            // The width is orthographicSize × (width/height) × 2. Size 360 at 1920x1080 gives
            // 1280.
            this.pixelWidth = GameCamera.orthographicSize * (((float)UnityEngine.Screen.width) / ((float)UnityEngine.Screen.height)) * 2f;
            // The height is orthographicSize × 2. Size 360 gives 720.
            this.pixelHeight = GameCamera.orthographicSize * 2f;
            this.isTargetJumped = false;
        }
        /// <summary>
        /// 게임의 메인 카메라 레퍼런스
        /// </summary>
        public UnityEngine.Camera GameCamera { get; set; }
        /// <summary>
        /// 이 카메라가 바라보는 대상 객체
        /// </summary>
        public NGameObject.NObject.NField.Agent LookTarget { get; set; }
        /// <summary>
        /// 카메라의 바라보는 방향 ELookDirection
        /// </summary>
        public byte LookDirection { get; set; }
        /// <summary>
        /// 바라보는 대상 객체를 기준으로 추가 변위
        /// </summary>
        public UnityEngine.Vector2 BaseOffset { get; set; }

        public UnityEngine.Vector2 Offset { get; set; }
        /// <summary>
        /// 카메라 객체의 위치 오프셋
        /// </summary>
        public UnityEngine.Vector2 Position { get; set; }

        public bool isTargetJumped { get; set; }
        public enum ELookDirection
        {
            Left,
            Right,
            Center
        }
        public interface IState
        {
            Camera.ESort Sort { get; }
            void Finish();
            void Update(out bool finish);
        }
        public enum ESort
        {
            /// <summary>
            /// 줌인
            /// </summary>
            Zoom,
            /// <summary>
            /// 전투(배틀)
            /// </summary>
            Battle
        }

        public float PixelWidth
        {
            get
            {
                return this.pixelWidth;
            }
        }

        public float PixelHeight
        {
            get
            {
                return this.pixelHeight;
            }
        }
    }
}
