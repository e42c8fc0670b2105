/*
 * A single shared entry point opens and closes inner item popups by type. The static field builds
 * the one instance when the class is first used, and its constructor fills the Register table, so
 * lookups work from the first call.
 */
using UnityEngine;
using static NGameObject.NControl.NItemPopup.Types;
using NGameObject.NControl.NItemPopup.NData;

namespace NGameProcess.NField.NFunction.NItemPopup.NInnerPopupSet
{
    public class Static
    {
        private Register register = new Register();

        private Static()
        {
            Regist();
        }

        private static Static instance = new Static();

        public static Static Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Calling this again rebuilds the table with new drawers, so later Close calls reach the
        /// new objects and not ones opened before.
        /// </summary>
        public void Regist()
        {
            register.Execute();
        }

        public void Open(InnerPopupType innerPopupType, Info info)
        {
            IDrawInnerPopup drawInnerPopup = null;
            // A type missing from the table is ignored silently, with no error or log.
            var isGet = register.DrawInnerPopupTree.TryGetValue(innerPopupType, out drawInnerPopup);
            if (isGet == false)
            {
                return;
            }

            drawInnerPopup.Open(info);
        }

        public void Close(InnerPopupType innerPopupType)
        {
            IDrawInnerPopup drawInnerPopup = null;
            var isGet = register.DrawInnerPopupTree.TryGetValue(innerPopupType, out drawInnerPopup);
            if (isGet == false)
            {
                return;
            }

            drawInnerPopup.Close();
        }

        public void CloseAll()
        {
            IDrawInnerPopup drawInnerPopup = null;
            foreach (var item in register.DrawInnerPopupTree)
            {
                item.Value.Close();
            }
        }
    }
}
