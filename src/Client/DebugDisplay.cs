/*
 * Shows the smoothed frame time and frame rate in a CUIText every frame.
 */
using UnityEngine;

using UIBase.NComponent;

namespace Client
{
	public class DebugDisplay : MonoBehaviour
	{
		private static DebugDisplay _instance;
		public static DebugDisplay Instance { get { return _instance; } }
		
		public CUIText Display;
		
		float   deltaTime = 0.0f;
		
		void Update ()
		{
			// Exponential moving average that moves 10% toward the new delta each frame, e.g.
			// 0.020 and a 0.016 frame give 0.0196, shown as 19.6 ms (51 fps).
			deltaTime += (Time.deltaTime - deltaTime) * 0.1f;
			
			float msec = deltaTime * 1000.0f;
			float fps = 1.0f / deltaTime;
			
			string text = string.Format( "{0:0.0} ms ({1:0.} fps)", msec, fps );
			Display.SetText( text, false );
		}
	}
}
