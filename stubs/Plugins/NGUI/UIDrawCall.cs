// Stands in for NGUI: UIDrawCall, the clipping kinds and the render queue a panel's draw call has.
using System.Collections.Generic;
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public enum Clipping { None = 0, TextureMask = 1, SoftClip = 3, ConstrainButDontClip = 4 }

    static readonly List<UIDrawCall> mList = new List<UIDrawCall>();

    public int renderQueue;

    void Awake()
    {
        mList.Add(this);
    }

    void OnDestroy()
    {
        mList.Remove(this);
    }

    // Destroys the draw calls whose objects are switched off.
    public static void ReleaseInactive()
    {
        for (int i = mList.Count - 1; i >= 0; --i)
        {
            UIDrawCall dc = mList[i];
            if (dc == null || !dc.gameObject.activeSelf)
            {
                mList.RemoveAt(i);
                if (dc != null) Destroy(dc.gameObject);
            }
        }
    }
}
