/*
 * Release handler for the settings button of the runtime permission popup. It reaches the current
 * Android activity through UnityPlayer's static currentActivity field. It then calls that
 * activity's ShowSettings method with the app's bundle identifier, so the actual work happens on
 * the Java side.
 */
using UnityEngine;

namespace NGameProcess
{
    namespace NStatic
    {
        namespace NHandler
        {
            namespace NControl
            {
                namespace NRuntimePermissionPopup
                {
                    public class Setting : NBase.NObject.IHandler
                    {
                        public Setting()
                        {
                        }

                        public void OnDown()
                        {
                        }

                        public void OnLongDown()
                        {
                        }

                        public void OnHover()
                        {
                        }

                        public void OnUp()
                        {
                            // AndroidJavaClass reaches Java only on Android, and the using block
                            // disposes the class wrapper when the call is done.
                            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
                            {
                                AndroidJavaObject currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
                                string package = Application.bundleIdentifier;
                                // The activity class must have a ShowSettings method that takes
                                // one string; otherwise Call fails at run time.
                                currentActivity.Call("ShowSettings", new object[] { package });
                            }
                        }
                    }
                }
            }
        }
    }
}
