/*
 * Keeps the records for focused buttons: a list of original buttons, plus maps from an original
 * button to a fake button, to touch and hand animation objects, and to a Data record holding a
 * scale, effect resources and a fake button. The properties return the live collections, not
 * copies, so callers fill them directly. Clear empties all four, unloading each effect resource
 * and destroying each fake button held in Data.
 */
using System.Collections.Generic;
using NBase.NProcess.NPerform;
using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using UIBase.NComponent;

namespace NGameProcess
{
namespace NField
{
namespace NFunction
{
namespace NTutorial
{
public class Focus
{
    public class TouchAnim
    {
        public UnityEngine.GameObject touchAnim;
        public UnityEngine.GameObject handAnim;
        public TouchAnim(UnityEngine.GameObject touchAnim, UnityEngine.GameObject handAnim)
        {
            this.touchAnim = touchAnim;
            this.handAnim = handAnim;
        }
    }
    public class Data
    {
        public class Effect
        {
            public int layer;
            public bool controller;
            public bool finger;
            public float scaleX;
            public float scaleY;
            public NBase.NObject.Resource.GameObject resource;
        }

        public float scale;
        public Dictionary<NBase.NObject.Resource.GameObject, Effect> effectTree = new Dictionary<NBase.NObject.Resource.GameObject, Effect>();
        public CUIButton fakeButton;
    }

    private List<CUIButton> originalList = new List<CUIButton>();
    private Dictionary<CUIButton, CUIButton> fakeTree = new Dictionary<CUIButton, CUIButton>();
    private Dictionary<CUIButton, TouchAnim> touchAnimTree = new Dictionary<CUIButton, TouchAnim>();
    private Dictionary<CUIButton, Data> dataTree = new Dictionary<CUIButton, Data>();

    public List<CUIButton> OriginalList
    {
        get { return originalList; }
    }
    public Dictionary<CUIButton, CUIButton> FakeTree
    {
        get { return fakeTree; }
    }
    public Dictionary<CUIButton, TouchAnim> TouchAnimTree
    {
        get { return touchAnimTree; }
    }
    public Dictionary<CUIButton, Data> DataTree
    {
        get { return dataTree; }
    }
    /// <summary>
    /// Only objects reached through dataTree are released here; entries in fakeTree and
    /// touchAnimTree are removed from their maps without destroying the objects they point to.
    /// </summary>
    public void Clear()
    {
        originalList.Clear();
        fakeTree.Clear();
        touchAnimTree.Clear();
        foreach (KeyValuePair<CUIButton, Data> iter in dataTree)
        {
            Data data = iter.Value;
            foreach (KeyValuePair<NBase.NObject.Resource.GameObject, Data.Effect> iter2 in data.effectTree)
            {
                NBase.NObject.Resource.GameObject effectResource = iter2.Value.resource;
                NBase.NProcess.NPerform.Resource.Unload(effectResource);
            }
            data.effectTree.Clear();
            // fakeButton is set to null only inside this branch, so a button whose gameObject is
            // already null keeps its reference until the whole entry is dropped below.
            if (null != data.fakeButton && null != data.fakeButton.gameObject)
            {
                UnityEngine.Object.Destroy(data.fakeButton.gameObject);
                data.fakeButton = null;
            }
        }
        // The map is emptied after the loop because changing a Dictionary during foreach throws
        // InvalidOperationException.
        dataTree.Clear();
    }
}
}
}
}
}
