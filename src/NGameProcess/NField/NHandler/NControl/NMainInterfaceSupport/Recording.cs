/*
 * Starts a recording through the main handler's ToyListener when the button is released, after
 * reading the Android SDK level through JNI.
 */
using System;

using Logic.NPerform.NGame.NUser;
using NGameProcess.NField.NFunction.NUI;

using NBase.NObject;
using NHandler;

namespace NGameProcess.NField.NHandler.NControl.NMainInterfaceSupport
{
	public class Recording : IHandler
	{
		public Recording()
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
            try
            {
                System.IntPtr clazz = UnityEngine.AndroidJNI.FindClass("android.os.Build$VERSION");
                System.IntPtr fieldID = UnityEngine.AndroidJNI.GetStaticFieldID(clazz, "SDK_INT", "I");
                int sdkInt = UnityEngine.AndroidJNI.GetStaticIntField(clazz, fieldID);

                // SDK level 21 and above starts recording; below 21 only the notice keyed
                // "Unsupported_Android_Version" is shown.
                if (sdkInt < 21)
                {
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Unsupported_Android_Version");
                }
                else
                {
                    global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.ToyListener.StartRecord();
                }

            }
            catch (Exception e)
            {
                // If any JNI lookup throws, the exception is logged as handled and recording
                // starts without the version check.
                Crittercism.LogHandledException(e);
                global::Common.SingletonMonoBehaviour<global::NHandler.Main>.Instance.ToyListener.StartRecord();
            }
    
		}
	}
}
