/*
 * Keeps every renderer under this object, inactive ones included, at the target widget's draw call
 * render queue plus an offset. Materials are rewritten only when that sum changes, and OnDestroy
 * destroys them.
 */
using UnityEngine;

namespace UI.NUtility
{
	class RenderQueueObserverEx : MonoBehaviour
	{
		public UIWidget target;
		int prevRenderQueue = 0;
		public int offset = 0;
		private Renderer[] renderers;

		private void Awake()
		{
			renderers = gameObject.GetComponentsInChildren<Renderer>(true);
		}

		private void OnDestroy()
		{
			foreach(var e in renderers)
			{
				if(null == e || null == e.material)
				{
					continue;
				}
				Destroy(e.material);
			}
		}

		private void LateUpdate()
		{
			if(null == target || null == target.drawCall)
				return;

			// prevRenderQueue starts at 0, so a sum of 0 is never applied; a queue of 3000 with
			// offset 2 writes 3002 once, then nothing until the sum moves.
			if(prevRenderQueue == target.drawCall.renderQueue + offset)
				return;

			var renderQueue = target.drawCall.renderQueue + offset;

			foreach(var e in renderers)
			{
				if(null == e || null == e.material)
				{
					continue;
				}
				e.material.renderQueue = renderQueue;
			}

			prevRenderQueue = renderQueue;
		}

		public void Observe(UIWidget target, int offset)
		{
			this.target = target;
			this.offset = offset;
		}
	}
}
