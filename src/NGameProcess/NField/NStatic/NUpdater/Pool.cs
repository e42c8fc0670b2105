/*
 * Passes the per-frame update on to the shared agent resource pool.
 */
using UnityEngine;

using NGameObject.NResource.NAgent;

namespace NGameProcess.NField.NStatic.NUpdater
{
	internal static class Pool
	{
	// Method.
		public static void Update()
		{
			NGameObject.NResource.NAgent.Static.Instance.Pool.Update();
		}
	};
}
