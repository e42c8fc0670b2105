/*
 * Carries a UI load's state through IContext: an atlas texture, object and parent controls, a
 * completion callback and the UI flyweight.
 */
using UnityEngine;
using NGameObject.NResource.NMonoBehaviour.NLoad;
using NGameObject.NControl;
using NGameObject;
using NGameObject.NObject;
using ClientLogic;

namespace NGameObject.NResource.NUI
{
    public class Context : NResource.IContext
    {
        public Texture2D atlas;
        public IObjectControl objectControl;
        public IControl parentControl;
        public Common.LoadCompleteContext callback;
        public ClientLogic.Table.NFlyweight.NUI.UI.Flyweight flyweight;
    }
}
