/*
 * Scales the UI camera to the screen. On each Update, the reference frame size is divided by the
 * screen size per axis, the larger quotient becomes the orthographic size, and a UI ratio is
 * derived from the larger axis.
 */
#region using

using System;

using UnityEngine;

#endregion

namespace UIBase
{
	public class CameraManager : IManager
	{
		public Camera MainCamera;
		public bool UiPixelResizeCtrl;
		public float UiRatio = 1f;

		public override void Initialize()
		{
			UiPixelResizeCtrl = false;
		}

		public override void Terminate()
		{
		}

		void Update()
		{
			SetUIResolution();
		}

		public void SetUIResolution()
		{
			if (null == MainCamera)
			{
				return;
			}

			var multiplierW = ReferenceCollection.Value.DEFAULT_FRAME_WIDTH / Screen.width;
			var multiplierH = ReferenceCollection.Value.DEFAULT_FRAME_HEIGHT / Screen.height;

			// For example, a 1280x720 reference on a 640x360 screen gives 2 and 2, so the height
			// branch sets UiRatio to 2 and orthographicSize to 2.
			var multiplier = multiplierW > multiplierH ? multiplierW : multiplierH;

			// UI크기 계산 WxH
			if (multiplierW > multiplierH)
			{
				if (ReferenceCollection.Value.DEFAULT_FRAME_WIDTH > Screen.width)
				{
					UiRatio = multiplier;
				}
				else
				{
					UiRatio = Screen.width / ReferenceCollection.Value.DEFAULT_FRAME_WIDTH;
				}
			}
			else
			{
				if (ReferenceCollection.Value.DEFAULT_FRAME_HEIGHT > Screen.height)
				{
					UiRatio = multiplier;
				}
				else
				{
					UiRatio = Screen.height / ReferenceCollection.Value.DEFAULT_FRAME_HEIGHT;
				}
			}

			// Assigns only on change, so an unchanged size is not written again every frame.
			if (multiplier.Equals(MainCamera.orthographicSize))
				return;
			MainCamera.orthographicSize = multiplier;
		}
	}
}
