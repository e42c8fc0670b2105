/*
 * Login handler for the Naver page. On release it looks up the Naver page through the association
 * popup of the shared field instance; the press, long-press and hover callbacks do nothing.
 */
using ClientLogic.Table.NFlyweight.NLanguage;
using UnityEngine;
using Debug = Swift.Infra.Trace;

namespace NGameProcess.NField.NHandler.NControl.NAssociationPopup.NNaverPage
{
    public class Login : NBase.NObject.IHandler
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
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameObject.NControl.NAssociationPopup.NaverPage namverPage = field.AssociationPopup.Control.NaverPage;
        }
    }
}
