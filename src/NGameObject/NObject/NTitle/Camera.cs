/*
 * Builds the title camera from the Camera/Camera resource prefab and keeps its view state: look
 * target and direction, base and extra offsets, position, a jump flag, and the visible width and
 * height in orthographicSize units. StateTree maps each ESort to one IState, whose Update reports
 * through its out flag when it is done. The class is itself named Camera, so the Unity type is
 * written as UnityEngine.Camera.
 */
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NObject.NTitle
{
    public class Camera
    {
        public enum ELookDirection
        {
            Left,
            Right,
            Center,
        }
        
        public enum ESort
        {
            Zoom,
            Battle,
        }

        public interface IState
        {
            ESort Sort
            {
                get;
            }

            void Finish();

            void Update(out bool finish);
        }

        private float pixelWidth;
        private float pixelHeight;

        public Camera()
        {
            GameCamera = (Object.Instantiate(Resources.Load("Camera/Camera")) as GameObject).GetComponent<UnityEngine.Camera>();
            LookTarget = null;
            // Stored as a byte, so Center is kept as 2.
            LookDirection = (byte)ELookDirection.Center;
            BaseOffset = new Vector2(0, 150);
            Offset = new Vector2();
         
            // Visible width is height times aspect: orthographicSize 5 on a 1920 by 1080 screen
            // gives 5 × 1.777… × 2 ≈ 17.8. Both sizes are fixed here and do not follow later
            // screen or size changes.
            this.pixelWidth  =  GameCamera.orthographicSize * ((float)Screen.width / (float)Screen.height) * 2;
            // Twice the orthographic size. With the same numbers it gives 5 × 2 = 10.
            this.pixelHeight =  GameCamera.orthographicSize * 2;

            isTargetJumped = false;
        }

        public Dictionary<ESort, IState> StateTree
        {
            get
            {
                return this.stateTree;
            }
        }

        private Dictionary<ESort, IState> stateTree = new Dictionary<ESort, IState>();

        public UnityEngine.Camera GameCamera
        {
            get;
            set;
        }

        public NGameObject.NObject.NField.Agent LookTarget
        {
            get;
            set;
        }

        public byte LookDirection
        {
            get;
            set;
        }

        public Vector2 BaseOffset
        {
            get;
            set;
        }

        public Vector2 Offset
        {
            get;
            set;
        }

        public Vector2 Position
        {
            get;
            set;
        }

        public bool isTargetJumped
        {
            get;
            set;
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
