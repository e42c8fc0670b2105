/*
 * Forwards rectangle operations (add, remove, change, release) to a Contents object opened from a
 * prefab path, choosing images by frame index and animation name. Instances come from Create,
 * which asks the shared ProceduralHud manager to Capture one, and go back through Destroy, which
 * calls Release. The constructor opens the Contents and stores the hash.
 */
using NGameObject.NObject.NField.NHud.NProceduralHud;
using NGameProcess.NField.NHandler.NControl;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class ProceduralHudEzui : IProceduralHud
    {
        public ProceduralHudEzui(string prefabPath, bool isSeatedUser, int unityLayer, UIWidget renderQueueObserverTarget, int renderQueueOffset, int initialRectCount, int maxRectCount, int hash)
            : base()
        {
            contents = new Contents();
            contents.Open(prefabPath, isSeatedUser, unityLayer, renderQueueObserverTarget, renderQueueOffset, initialRectCount, maxRectCount);
            this.hash = hash;
        }

        public static ProceduralHudEzui Create(string prefabPath, bool isSeatedUser, int unityLayer, UIWidget renderQueueObserverTarget, int renderQueueOffset, int initialRectCount, int maxRectCount = 0)
        {
            // The manager returns the base type; `as` yields null when the captured object is not
            // a ProceduralHudEzui.
            IProceduralHud retValue = Static.Instance.Field.ProceduralHud.Capture(prefabPath, isSeatedUser, unityLayer, renderQueueObserverTarget, renderQueueOffset, initialRectCount, maxRectCount);
            return retValue as ProceduralHudEzui;
        }

        public static void Destroy(ProceduralHudEzui proceduralRect)
        {
            Static.Instance.Field.ProceduralHud.Release(proceduralRect);
        }

        /// <summary>
        /// IsReady and Count tolerate a missing Contents by returning false and 0; the other
        /// methods forward without that check.
        /// </summary>
        public bool IsReady()
        {
            if (contents == null)
                return false;
            return contents.IsReady();
        }

        public int Count
        {
            get
            {
                if (contents == null)
                    return 0;
                return contents.Count;
            }
        }

        /// <summary>
        /// Returns the index that later RemoveRect and ChangeRect calls use to address the
        /// rectangle.
        /// </summary>
        public int AddRect()
        {
            return contents.AddRect();
        }

        public void RemoveRect(int rectIndex)
        {
            contents.RemoveRect(rectIndex);
        }

        public void ReleaseRects()
        {
            contents.ReleaseRects();
        }

        /// <summary>
        /// Rectangles are addressed by the index AddRect returned; this variant picks the image by
        /// frame index and animation name.
        /// </summary>
        public void ChangeRect(int rectIndex, int frameIndex, string animName, Vector3 worldPosition, float scale, Color color)
        {
            contents.ChangeRect(rectIndex, frameIndex, animName, worldPosition, scale, color);
        }

        public void Test_ClearEmptyRects()
        {
            contents.Test_ClearEmptyRects();
        }

        public NProceduralHud.Sprite GetSprite(int frameIndex, string animName)
        {
            return contents.GetSprite(frameIndex, animName);
        }

        public GameObject GetRawPrefab()
        {
            return contents.GetRawPrefab();
        }
    }
}
