using UnityEngine;

namespace UIBase.NObject.NList
{
    public class UIListItem : MonoBehaviour
    {
        public int Index;

        /// <summary>
        /// Size the lists lay the entry out with when their ListItem gives none.
        /// </summary>
        public Vector2 DefaultSize;

        public UIListItem()
        {
            // -1 marks a cell that has not yet been given an index.
            Index = -1;
            Prev = Next = null;
        }

        public UIListItem Prev
        {
            get;
            set;
        }

        public UIListItem Next
        {
            get;
            set;
        }


        public void SetIndex(int index)
        {
            if (Index == index)
                return;

            Index = index;
        }

    }
}
