/*
 * Stores a centre point and a depth. Z returns StaticLayer once it has been set away from
 * int.MinValue, and otherwise the captured layer's Value. CaptureLayer asserts that no layer is
 * held, and ReleaseLayer returns the held layer and clears it.
 */
using UnityEngine;
using Swift.Infra;

namespace NGameObject.NObject.NField.NAgent
{
	public class Position
	{
		Vector3 center = default(Vector3);
		ActorLayer.Data layer = null;
		int staticLayer = int.MinValue;

		public int StaticLayer { get { return this.staticLayer; } set { this.staticLayer = value; } }

		public Vector3 Center { get { return this.center; } set { this.center = value; } }

		public void CaptureLayer(ActorLayer.Data layer)
		{
			Trace.Assert(null == this.layer);
			this.layer = layer;
		}
		
		public ActorLayer.Data ReleaseLayer()
		{
			ActorLayer.Data result = layer;
			layer = null;
			return result;
		}
		
		public int Z
		{
			get
			{
				if(this.staticLayer == int.MinValue)
				{
					return this.layer.Value;
				}
				
				return this.staticLayer;
			}
		}
	}
}
