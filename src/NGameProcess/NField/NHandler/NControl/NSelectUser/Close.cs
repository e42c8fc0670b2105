/*
 * Tears down the user info popup. It disables and cleans the popup's control, destroys the
 * creature snapshot and releases the guild mark texture. Then it unloads the popup and clears
 * field.SelectUser.
 */
namespace NGameProcess.NField.NHandler.NControl.NSelectUser
{
    using NGameObject;
    using NGameObject.NObject;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using System;
    using UnityEngine;

    public class Close : global::NBase.NObject.IHandler
    {
        public Close()
        {
        }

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
            NGameObject.NControl.SelectUser objectControl = field.SelectUser.Control;
            // Disable is called only on an enabled control; Clean runs in either case.
            if (objectControl.IsEnabled())
            {
                objectControl.Disable();
            }
            objectControl.Clean();

            // 스냅샷 파괴                
            if (null != field.SelectUser.creature)
            {
                // Unity's Destroy removes the snapshot's GameObject at the end of the frame, not
                // at once.
                UnityEngine.Object.Destroy(field.SelectUser.creature.GameObject);
            }
            // The snapshot and texture are released through field.SelectUser before that reference
            // is set to null below.
            UIBase.NComponent.CUITexture guildMarkTexture = objectControl.Info.Texture;
            if(null != guildMarkTexture)
            {
                NBase.NProcess.NPerform.Resource.Unload(guildMarkTexture.Resource);
                // Nulling the resource keeps the texture from referring to what was just unloaded.
                guildMarkTexture.Resource = null;
            }

            Loader<NGameObject.NObject.NField.NControl.SelectUser>.Unload(field.SelectUser);
            field.SelectUser = null;
        }
    }
}
