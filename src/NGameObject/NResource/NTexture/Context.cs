/*
 * Adds a texture flyweight field to IContext, so it travels with a load request to the completion
 * callback.
 */
using UnityEngine;
using NGameObject.NResource.NMonoBehaviour.NLoad;
using NGameObject.NControl;
using NGameObject;
using NGameObject.NObject;
using ClientLogic;

namespace NGameObject.NResource.NTexture
{
    public class Context : NResource.IContext
    {
        public ClientLogic.Table.NFlyweight.NTexture.Texture.Flyweight flyweight;
    }
}
