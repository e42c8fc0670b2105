/*
 * Treats a CUIGroup's objects as tab buttons. SetHandler wires each CUIButton to a shared handler,
 * with its slot index as return key. Change and SelectedNotChange record the selected index and
 * update the buttons, skipping objects that have no CUIButton.
 */
namespace UIBase.NComponent
{
    using UnityEngine;
    using NBase.NObject;

    public class CUITab : CUIGroup
    {
        /// <summary>
        /// -1 until Change or SelectedNotChange accepts an index.
        /// </summary>
        private int selectIndex = -1;
        public int SelectIndex
        {
            get
            {
                return selectIndex;
            }
        }

        public void SetHandler(IHandler handler)
        {
            for (int i = 0, length = arrObj.Length; i < length; i++)
            {
                var button = arrObj[i].GetComponent<CUIButton>();

                if (null == button)
                {
                    continue;
                }

                button.Handler = handler;
                // The return key is the slot index in arrObj, which counts objects without a
                // button.
                button.SetReturnKey(i);
            }
        }

        public void Change(int index)
        {
            // Indexes at or beyond the object count are rejected with a debug break and leave the
            // selection unchanged.
            if (arrObj.Length <= index)
            {
                UIDebuger.Break( this.gameObject.name + " | arrButton | " + ReferenceCollection.Debug.EXCEPTION_ARGURMENT );
                return;
            }

            selectIndex = index;
            
            // count advances only for objects that have a CUIButton, so index picks the n-th
            // button; this matches the arrObj slot only when every object has one.
            int count = 0;
            foreach (var gameObject1 in arrObj)
            {
                var button = gameObject1.GetComponent<CUIButton>();

                if (null == button)
                {
                    continue;
                }

                if (count == index)
                {
                    // The chosen button gets state true and every other button gets false.
                    button.SetState(true, true);
                    ++count;
                }
                else
                {
                    button.SetState(false, true);
                    ++count;
                }
            }
        }

        public void SelectedNotChange(int index)
        {
            if (arrObj.Length <= index)
            {
                UIDebuger.Break(this.gameObject.name + " | arrButton | " + ReferenceCollection.Debug.EXCEPTION_ARGURMENT);
                return;
            }

            selectIndex = index;

            int count = 0;
            foreach (var gameObject1 in arrObj)
            {
                var button = gameObject1.GetComponent<CUIButton>();

                if (null == button)
                {
                    continue;
                }

                // Only the chosen button's InActive object is activated; the other buttons are
                // left as they are.
                if (count == index)
                {
                    button.InActive.SetActive(true);
                    ++count;
                }
                else
                {
                    ++count;
                }
            }
        }

    }
}
