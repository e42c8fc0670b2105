/*
 * Keeps at most one damage-skin tester object alive in play mode, tracked by the static Inst.
 */
using ClientLogic.NDebug;
using Logic.NFeature.NResult;
using UnityEngine;

using Logic.NFeature;
using NGameObject.NObject.NField;
using ClientLogic.Table.NFlyweight.NItem;
using NDamage.NXml;
using NGameProcess.NField;

namespace ClientLogic.NDebug
{
	public class DamageSkinTester : MonoBehaviour
	{
        public static DamageSkinTester Inst;

		public int EffectX;
		public int EffectY;

        public int Width = 32;
        public int EffectWidth = 32;

        public float PreviewInterval = 1f;

        public static GameObject Create()
        {
            // Outside play mode nothing is created and an error is logged.
            if (!Application.isPlaying)
            {
                Debug.LogError("Please start play-mode first.");
                return null;
            }

            // Returns null when a tester already exists, so callers must check the result.
            if (null != Inst)
                return null;

            GameObject go = new GameObject("@ DamageSkin Tester");
            DamageSkinTester comp = go.AddComponent<DamageSkinTester>();
            return go;
        }

        void Awake()
        {
            // A second instance destroys its own object.
            if (Inst != null)
            {
                Destroy(this.gameObject);
                return;
            }

            Inst = this;
        }

        void OnDestroy()
        {
            // Clears the static so Create can make a new tester.
            Inst = null;
        }
    }
}
