/*
 * Starts recording through the toy listener. It first reads the Android SDK level over JNI and
 * shows an unsupported-version message instead when the level is below 21.
 */
using System;
using Common;
using NHandler;
using NGameObject.NObject;
using UnityEngine;

namespace NGameProcess.NField.NHandler.NControl.NNewOption.NCommunity {
	public class Recording : NBase.NObject.IHandler {
		public void OnDown() {}
		public void OnLongDown() {}
		public void OnHover() {}
		public void OnUp() {
			try { 
				IntPtr versionClass = AndroidJNI.FindClass("android.os.Build$VERSION");      
				IntPtr sdkIntFieldID = AndroidJNI.GetStaticFieldID(versionClass, "SDK_INT", "I");
				int osVersion = AndroidJNI.GetStaticIntField(versionClass, sdkIntFieldID);
				
				if(osVersion < 21) {
					NGameProcess.NField.NFunction.NUI.SystemMessage.Notify("Unsupported_Android_Version");
				} else
					SingletonMonoBehaviour<Main>.Instance.ToyListener.StartRecord();
			}
			catch (Exception ex) {
				// If any step throws, the exception is reported as handled and recording starts
				// without the version check.
				Crittercism.LogHandledException(ex);
				SingletonMonoBehaviour<Main>.Instance.ToyListener.StartRecord();
			}
		}
	}
}
