/*
 * Release handler for the navigation panel's close button. It takes the Navigation object held by
 * the field and calls its Close directly. The other callbacks are empty.
 */
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NControl;
using NGameProcess.NField.NFunction.NResource.NUI;
using NBase.NObject;
using Static = NGameObject.NObject.Static;

namespace NGameProcess.NField.NHandler.NControl.NNavigation
{
    public class Close : IHandler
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
            Field field = Static.Instance.Field;
            global::NGameObject.NObject.NField.Navigation data = field.Navigation;
            data.Close();
        }
    }
}
