/*
 * Under key GuildMenu_ClearFake, unloads the guild search popup if it is loaded. It then restores
 * the guild menu saved in the tutorial context, refreshes its search list and sends a new search
 * request.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NGuildMenu
{
    using Logic.NPerform.NGame.NGuild;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameObject.NObject.NField.NControl;
    using NGameProcess.NField.NFunction.NResource.NUI;
    using System;
    using System.Collections.Generic;

    public class ClearFake : IStrategy
    {
        public string Type
        {
            get
            {
                return "GuildMenu_ClearFake";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            // The popup is removed whether or not a context exists. field.GuildSearchPopup is
            // cleared so the unloaded object is not used again.
            if ((null != field.GuildSearchPopup) && (null != field.GuildSearchPopup.Control))
            {
                Loader<GuildSearchPopup>.Unload(field.GuildSearchPopup);
                field.GuildSearchPopup = null;
            }
            Context context = field.SystemTutorial.ActiveSubject.Context as Context;
            // The restore runs only when the active subject's context is this namespace's Context
            // and holds a GuildMenu.
            if (((null != context) && (null != context.GuildMenu)))
            {
                field.GuildMenu = context.GuildMenu;
                // An empty list is passed to RefreshSearchList before QA_SearchNew.Send asks for a
                // new search.
                List<Logic.NFeature.Guild.SearchInfo> searchList = new List<Logic.NFeature.Guild.SearchInfo>();
                global::NGameProcess.NField.NFunction.Guild.RefreshSearchList(searchList);
                QA_SearchNew.Send();
            }
        }
    }
}
