/*
 * Forwards rectangle operations to a Contents object opened from a prefab path, choosing images by
 * sprite name. Instances come from the shared ProceduralHud manager's Capture2 through Create and
 * go back through Destroy, which calls Release. The constructor always opens Contents with the
 * seated-user flag false and stores the hash.
 */
using NGameObject.NObject.NField.NHud.NProceduralHud;
using NGameProcess.NField.NHandler.NControl;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class ProceduralHudNgui : IProceduralHud
    {
        public ProceduralHudNgui(string prefabPath, int unityLayer, UIWidget renderQueueObserverTarget, int renderQueueOffset, int initialRectCount, int maxRectCount, int hash)
            : base()
        {
            contents = new Contents();
            contents.Open(prefabPath, false, unityLayer, renderQueueObserverTarget, renderQueueOffset, initialRectCount, maxRectCount);
            this.hash = hash;
        }

        public static ProceduralHudNgui Create(string prefabPath, int unityLayer, UIWidget renderQueueObserverTarget, int renderQueueOffset, int initialRectCount, int maxRectCount)
        {
            // `as` yields null when the captured object is not a ProceduralHudNgui.
            IProceduralHud retValue = Static.Instance.Field.ProceduralHud.Capture2(prefabPath, unityLayer, renderQueueObserverTarget, renderQueueOffset, initialRectCount, maxRectCount);
            return retValue as ProceduralHudNgui;
        }

        /// <summary>
        /// Short overload: layer 0, no render-queue target and offset 0.
        /// </summary>
        public static ProceduralHudNgui Create(string prefabPath, int initialRectCount, int maxRectCount = 0)
        {
            IProceduralHud retValue = Static.Instance.Field.ProceduralHud.Capture2(prefabPath, 0, null, 0, initialRectCount, maxRectCount);
            return retValue as ProceduralHudNgui;
        }

        public static void Destroy(ProceduralHudNgui proceduralRect)
        {
            Static.Instance.Field.ProceduralHud.Release(proceduralRect);
        }

        /// <summary>
        /// Returns false instead of throwing when Contents is missing; AddRect, RemoveRect and
        /// ChangeRect have no such check.
        /// </summary>
        public bool IsReady()
        {
            if (contents == null)
                return false;
            return contents.IsReady();
        }

        public int AddRect()
        {
            return contents.AddRect();
        }

        public void RemoveRect(int rectIndex)
        {
            contents.RemoveRect(rectIndex);
        }

        public void ChangeRect(int rectIndex, string spriteName, Vector3 worldPosition, float scale, Color color)
        {
            contents.ChangeRect(rectIndex, spriteName, worldPosition, scale, color);
        }

        public NProceduralHud.Sprite GetSprite(string spriteName)
        {
            return contents.GetSprite(spriteName);
        }

        public GameObject GetRawPrefab()
        {
            return contents.GetRawPrefab();
        }
    }
}
