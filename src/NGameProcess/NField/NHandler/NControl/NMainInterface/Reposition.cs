/*
 * Unity component that sets the horizontal relative offset of the UIAnchor on its own game object
 * when it starts. Outside develop mode it leaves every non-iOS platform untouched. On iOS it uses
 * a zero offset whenever the force-touch check returns 0.
 */
using System;


namespace NGameProcess.NField.NHandler.NControl.NMainInterface
{
    public class Reposition : UnityEngine.MonoBehaviour
    {
        /// <summary>
        /// When true, the platform and force-touch checks are skipped and offset is applied as it
        /// is.
        /// </summary>
        public bool develop = false;
        /// <summary>
        /// Horizontal relative offset given to the anchor when it is allowed; the default is 0.02.
        /// </summary>
        public float offset = 0.02f;

        #region -AppDelegate

        /// <summary>
        /// Returns 0, so on iOS with develop off the anchor offset ends up 0.
        /// </summary>
        private ulong isForceTouchEnabled()
        {
            return 0;
        }

        #endregion

        private void Start()
        {
            this.Execute();
        }

        public void Execute()
        {
            float validOffset = offset;

            //편의를 위해
            if (!develop)
            {
                //iOS 디바이스가 아니면 흔들지 않음
                if (UnityEngine.RuntimePlatform.IPhonePlayer != UnityEngine.Application.platform)
                {
                    return;
                }
                
                long enabled = 0;
                // A failed conversion is logged and leaves enabled at 0, which sets the offset to
                // zero.
                try
                {
                    // 강제 터치 가능여부
                    enabled = Convert.ToInt64(isForceTouchEnabled());
                }
                catch (Exception e)
                {
                    UnityEngine.Debug.LogError(e.ToString());
                }

                // 강제 터치 불가능 기기 또는 비활성 상태에서는 움직이지 않음
                if (0 == enabled)
                {
                    validOffset = 0.0f;
                }
            }
            
            UIAnchor anchor = this.gameObject.GetComponent<UIAnchor>();
            // With no UIAnchor, the error is logged and nothing is moved.
            if (null == anchor)
            {
                UnityEngine.Debug.LogError("missing UIAnchor on " + this.gameObject.name);
                return;
            }

            anchor.relativeOffset = new UnityEngine.Vector2(validOffset, 0.0f);
            UnityEngine.Debug.Log("Widget [" + this.gameObject.name + "] is positioned to " + anchor.relativeOffset.x);
        }
    }
}
