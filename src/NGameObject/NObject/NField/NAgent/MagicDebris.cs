/*
 * Plain data holder: two positions, a target-move flag and two unsigned tick values.
 */
using UnityEngine;
using SwiftEffectID = System.Int32;
using Swift.Infra;
using Logic.NFeature.NResult;

namespace NGameObject.NObject.NField.NAgent
{
	public class MagicDebris
	{
		public bool IsTargetMove { set; get; }
		public ulong Tick { set; get; }
		public ulong TimeLength { set; get; }
		public Vector3 FromPosition { set; get; }
		public Vector3 TargetPosition { set; get; }
	}
}
