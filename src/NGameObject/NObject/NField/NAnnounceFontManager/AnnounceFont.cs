using NGameProcess.NField.NFunction.NResource.NUI;
using NGameObject.NControl;
using NBase.NObject;
using UnityEngine;

#if UNITY_EDITOR
#else
#endif

namespace NGameObject.NObject.NField.NAnnounceFontManager
{
	public class AnnounceFont
	{
		public NGameObject.NControl.NAnnounceFontPool.AnnounceFont FontObject;

		public CallbackReturn ReturnCallback;

		public float CreateTime;

		public Vector3 PositionOffset;

		public delegate void CallbackReturn(ref AnnounceFont font);
		#region Pool

		public static AnnounceFont Capture()
		{
			var ret = SimplePool<AnnounceFont>.Capture();

			return ret;
		}

		public void Release()
		{
			this.FontObject = null;
			this.ReturnCallback = null;
			this.CreateTime = 0f;

			SimplePool<AnnounceFont>.Release(this);
		}
		#endregion
	}
}
