/*
 * Navigation select handler in which every callback, OnUp included, has an empty body, so a button
 * using it does nothing when tapped.
 */
using UnityEngine;
using Logic.NFeature;

using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;

namespace NGameProcess.NField.NHandler.NControl.NNavigation
{
    public class Select : IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
        }
    }
}
