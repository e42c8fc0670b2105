/*
 * Ties one renderer's material render queue to a UIWidget's draw call queue plus an offset. The
 * renderer is looked up lazily and cached. LateUpdate writes only when the sum differs from the
 * last value written, while ForceCurrentUpdate writes it unconditionally. OnDestroy destroys the
 * cached renderer's material. The enum Observe overloads just pass fixed offsets.
 */
using UnityEngine;

namespace UIBase.NUtility
{
	public class RenderQueueObserver : MonoBehaviour
	{
		public UIWidget target;
		int prevRenderQueue;
		public int offset;
		private Renderer cachedRenderer;

		private void LateUpdate()
		{
			if(null == target || null == target.drawCall)
				return;

			var renderQueue = target.drawCall.renderQueue + offset;
			if(prevRenderQueue == renderQueue) return;

			if(null == cachedRenderer)
			{
				cachedRenderer = gameObject.GetComponent<Renderer>();
			}
			
			// With no renderer or material, prevRenderQueue is left unchanged, so the write is
			// retried on the next frame.
			if(null == cachedRenderer || null == cachedRenderer.material)
				return;
			
			cachedRenderer.material.renderQueue = renderQueue;
			prevRenderQueue = renderQueue;
		}
		
		private void OnDestroy()
		{
			if(null == cachedRenderer || null == cachedRenderer.material)
				return;
			Destroy(cachedRenderer.material);
		}

		public void Observe(UIWidget target, int offset)
		{
			this.target = target;
			this.offset = offset;
		}

		/// <summary>
		/// Named offsets: drawn just under the widget, or over it (a UI part, then a world part).
		/// </summary>
		public enum EPosition { Under = -1 }
		public enum EPostfix { UI = 1, World = 2 }

		public void Observe(UIWidget target, EPosition position)
		{
			// EPosition.Under gives offset -1, so a draw call at 3000 puts this renderer at 2999.
			Observe(target, (int)position);
		}

		public void Observe(UIWidget target, EPostfix postfix)
		{
			Observe(target, (int)postfix);
		}

		public void ForceCurrentUpdate()
		{
			// Requires target and its drawCall to be set, since there are no null checks here.
			var renderQueue = target.drawCall.renderQueue + offset;

			if(null == cachedRenderer)
			{
				cachedRenderer = gameObject.GetComponent<Renderer>();
			}
			
			if(null == cachedRenderer || null == cachedRenderer.material)
				return;
			
			cachedRenderer.material.renderQueue = renderQueue;
			prevRenderQueue = renderQueue;
		}
	}
}
