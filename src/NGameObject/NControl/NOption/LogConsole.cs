/*
 * Shows an on-screen log viewer drawn with Unity's immediate-mode GUI, and drives native log
 * capture on the Android activity through three Java calls. Start builds the per-severity colour
 * states and then asks the activity to start logging. AddLog stamps each incoming line with the
 * time and appends it to a capped list. OnGUI redraws the list every frame, scaled from a 1280x720
 * layout, with buttons to clear, to close (stop capture and remove the component) and to toggle
 * following the newest line.
 */
using System;
using System.Text;
using UnityEngine;
using System.Collections.Generic;

namespace NGameObject.NControl.NOption
{
    public class LogConsole : MonoBehaviour
    {
        /// <summary>
        /// Recomputed at the start of every OnGUI from the current screen size, so values set
        /// elsewhere are overwritten.
        /// </summary>
        public Vector3 scale;
        /// <summary>
        /// Reference resolution the layout is designed for; at 1920x1080 the scale becomes 1.5 x
        /// 1.5, and scaleValue multiplies on top of that.
        /// </summary>
        public float originScreenWidth = 1280f;
        public float originScreenHeight = 720f;
        public float scaleValue = 1f;

        public Vector2 scrollPosition = Vector2.zero;
        /// <summary>
        /// Grows by one per AddLog and is trimmed from the front once it holds more than 200
        /// entries, so it peaks at 201.
        /// </summary>
        public List<string> listLog = new List<string>();

        private GUIStyle guiStyle;
        private GUIStyleState normalStyleState;
        private GUIStyleState warningStyleState;
        private GUIStyleState infoStyleState;
        private GUIStyleState errorStyleState;
        private GUIStyleState assertStyleState;

        /// <summary>
        /// While true, every AddLog pushes the scroll position to the bottom; the third button in
        /// OnGUI flips it.
        /// </summary>
        private bool fixBottom = true;

        /// <summary>
        /// Label shown on the toggle button while following is on; strFree is shown while it is
        /// off.
        /// </summary>
        private string strFixBottom = "아래고정 중";
        private string strFree = "아래고정 하기";

        /// <summary>
        /// The style states must exist before the first OnGUI, because the draw loop swaps
        /// guiStyle.normal between them. StartLog reaches the Android activity, so this component
        /// depends on the Unity Android player.
        /// </summary>
        public void Start()
        {
            normalStyleState = new GUIStyleState();
            normalStyleState.textColor = Color.white;
            
            warningStyleState = new GUIStyleState();
            warningStyleState.textColor = Color.yellow;

            infoStyleState = new GUIStyleState();
            infoStyleState.textColor = Color.green;

            errorStyleState = new GUIStyleState();
            errorStyleState.textColor = Color.red;

            assertStyleState = new GUIStyleState();
            assertStyleState.textColor = Color.magenta;

            guiStyle = new GUIStyle();
            guiStyle.normal = normalStyleState;

            StartLog();
        }

        /// <summary>
        /// Produces lines of the form month-day, time, three spaces, then the text, for example
        /// "MM-dd HH:mm:ss   text".
        /// </summary>
        public void AddLog( string log )
        {
            // The oldest entry is dropped before the new one is added. With 201 entries, one is
            // removed and one added, so the count stays at 201.
            if( listLog.Count > 200 )
            {
                listLog.RemoveAt( 0 );
            }
            StringBuilder sb = new StringBuilder();

            sb.Append( DateTime.Now.ToString( "MM-dd HH:mm:ss" ) );
            sb.Append( "   " );
            sb.Append( log );

            listLog.Add( sb.ToString() );

            // The scroll view clamps an infinite offset to its maximum, which keeps the newest
            // line in view.
            if (fixBottom)
                scrollPosition.y = Mathf.Infinity;
        }

        public void OnGUI()
        {
            scale.x = Screen.width / originScreenWidth;
            scale.y = Screen.height / originScreenHeight;
            scale.z = 1;
            // All later GUILayout sizes are in reference units and are scaled by this matrix. It
            // is reset to identity at the end of OnGUI.
            GUI.matrix = Matrix4x4.TRS( Vector3.zero, Quaternion.identity, scale*scaleValue );

            GUILayout.BeginHorizontal( "Box" );

            // Dividing by the applied scale turns pixels back into layout units, so the view spans
            // 80% of the screen. Example: a 1920-pixel screen at scale 1.5 gives 1280 * 0.8 = 1024
            // units, which draws as 1536 pixels. The height is a fixed 500 units.
            scrollPosition = GUILayout.BeginScrollView( scrollPosition, GUILayout.Width ( ( Screen.width / ( scale.x*scaleValue ) ) * 0.8f ), GUILayout.Height( 500f ) );
            for (var i = 0; i < listLog.Count; i++ )
            {
                string log = listLog[i];

                // The tag checks run in this order, so a later match overrides an earlier one. A
                // line with no tag keeps whatever colour the previous line left in the shared
                // guiStyle.
                if( log.Contains("D/Unity") )
                {
                    guiStyle.normal = normalStyleState;
                }
                if( log.Contains("I/Unity") )
                {
                    guiStyle.normal = infoStyleState;
                }
                if( log.Contains("W/Unity") )
                {
                    guiStyle.normal = warningStyleState;
                }
                if( log.Contains("E/Unity") )
                {
                    guiStyle.normal = errorStyleState;
                }
                if( log.Contains("A/Unity") )
                {
                    guiStyle.normal = assertStyleState;
                }

                GUILayout.Label(log, guiStyle );
            }
            GUILayout.EndScrollView();

            GUILayout.BeginVertical();
            // Clears the local list and also asks the native side to clear its own log.
            if (GUILayout.Button("지우기", GUILayout.Width(100f), GUILayout.Height(100f)))
            {
                listLog.Clear();
                ClearLog();
            }
            // StopLog runs before Destroy. Destroy(this) removes only this component, not its
            // GameObject.
            if (GUILayout.Button("닫기", GUILayout.Width(100f), GUILayout.Height(100f)))
            {
                StopLog();
                Destroy(this);
            }

            string fixBottomText = string.Empty;

            if(fixBottom)
            {
                fixBottomText = strFixBottom;
            }
            else
            {
                fixBottomText = strFree;
            }

            if (GUILayout.Button( fixBottomText, GUILayout.Width(100F), GUILayout.Height(100F)))
            {
                fixBottom = !fixBottom;
            }
            GUILayout.EndVertical();

            GUILayout.EndHorizontal();

            GUI.matrix = Matrix4x4.identity;
        }

        #region NativeCommunicacion
        /// <summary>
        /// Each of the three native calls fetches the activity from UnityPlayer.currentActivity and
        /// invokes a Java method by name, so the activity must define StartLog, StopLog and
        /// ClearLog.
        /// </summary>
        private void StartLog() 
        {
            using (AndroidJavaClass playerClass = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
            {
                AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>( "currentActivity" );
                activity.Call("StartLog");
            }
        }

        private void StopLog() 
        {
            using (AndroidJavaClass playerClass = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
            {
                AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>( "currentActivity" );
                activity.Call("StopLog");
            }
        }

        private void ClearLog() 
        {
            using (AndroidJavaClass playerClass = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
            {
                AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>( "currentActivity" );
                activity.Call("ClearLog");
            }
        }
        #endregion
    }
}
