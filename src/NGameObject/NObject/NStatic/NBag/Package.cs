namespace NGameObject.NObject.NStatic.NBag
{
    /// <summary>
    /// 이하 가방 리스트
    /// </summary>
    public class Package
    {
        #region 멤버 변수
        /// <summary>
        /// 아이템 리스트
        /// </summary>
        private global::System.Collections.Generic.Dictionary<uint, Item> _dicItem;
        #endregion

        #region 생성자
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public Package()
        {
            this._dicItem = new global::System.Collections.Generic.Dictionary<uint, Item>();
        }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// 아이템 리스트 [핸들, 정보]
        /// </summary>
        public global::System.Collections.Generic.Dictionary<uint, Item> DicItem
        {
            get
            {
                return this._dicItem;
            }
        }
        #endregion

        #region 메소드
        /// <summary>
        /// 비어있는 인덱스를 가져온다.
        /// </summary>
        /// <returns>비어있는 인덱스</returns>
        private uint GetEmptyIndex()
        {
            uint result = 0;

            while (true)
            {
                if (this._dicItem.ContainsKey(result) == false)
                {
                    return result;
                }

                result++;
            }
        }
        /// <summary>
        /// 사용중인 마지막 인덱스를 가져온다.
        /// </summary>
        /// <returns>사용중인 마지막 인덱스</returns>
        private uint GetFinalIndex()
        {
            // Starts at -1 so an empty bag yields 0 after the increment below. With keys 0, 1 and
            // 5 the result is 6.
            int result = -1;

            foreach (global::System.Collections.Generic.KeyValuePair<uint, Item> kvp in this._dicItem)
            {
                if (kvp.Key > result)
                {
                    result = (int)kvp.Key;
                }
            }

            result++;

            return (uint)result;
        }
        /// <summary>
        /// 아이템을 사용하지 않는 인덱스에 넣는다.
        /// </summary>
        /// <param name="itemHandle">아이템 핸들</param>
        /// <param name="flyweight">아이템 플라이웨이트</param>
        /// <param name="stackCount">아이템 스택 수</param>
        /// <param name="isNew">아이템 New 유무</param>
        /// <returns>아이템을 넣은 위치</returns>
        public uint Put(
            ulong itemHandle,
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight,
            int stackCount,
            bool isNew)
        {
            // Returns the lowest free index, so slots freed by Pop are reused before the bag
            // grows. With items at 0, 1 and 3, the new item goes to 2.
            uint index = GetEmptyIndex();

            Package.Item item = new Package.Item();

            item.Handle = itemHandle;
            item.Flyweight = flyweight;
            item.StackCount = stackCount;
            item.IsNew = isNew;

            // Add throws if the index is already taken. GetEmptyIndex only returns a key that is
            // absent, so this call never collides.
            this._dicItem.Add(index, item);

            return index;
        }
        /// <summary>
        /// 원하는 위치에 아이템을 넣는다.
        /// </summary>
        /// <param name="slotIndex">원하는 위치</param>
        /// <param name="item">아이템 정보</param>
        /// <returns>아이템 위치</returns>
        public uint Put(uint slotIndex, Package.Item item)
        {
            // Dictionary.Add throws if slotIndex is already occupied. The caller must choose a
            // free slot.
            this._dicItem.Add(slotIndex, item);

            return slotIndex;
        }
        /// <summary>
        /// 아이템을 맨 마지막 위치에 넣는다.
        /// </summary>
        /// <param name="item">아이템 정보</param>
        /// <returns>아이템 위치</returns>
        public uint PutTail(Package.Item item)
        {
            // Places the item after the highest used key and ignores any gaps below it. With keys
            // 0 and 2, the item goes to 3 and slot 1 stays empty.
            uint index = GetFinalIndex();

            this._dicItem.Add(index, item);

            return index;
        }
        /// <summary>
        /// 아이템을 사용하지 않는 인덱스에서 제거한다.
        /// </summary>
        /// <param name="itemHandle">아이템 핸들</param>
        /// <returns>아이템을 제거한 위치</returns>
        public uint Pop(ulong itemHandle)
        {
            // If no item has the handle, index stays 0 and nothing is removed. The
            // return value of 0 cannot tell "not found" apart from "slot 0".
            uint index = 0;

            // Returns the first match in dictionary enumeration order. Handles are expected to be
            // unique within one bag.
            foreach (global::System.Collections.Generic.KeyValuePair<uint, Package.Item> kvp in this._dicItem)
            {
                if (itemHandle.Equals(kvp.Value.Handle) == false)
                {
                    continue;
                }

                index = kvp.Key;

                break;
            }

            if (this._dicItem.ContainsKey(index) && itemHandle.Equals(this._dicItem[index].Handle))
                this._dicItem.Remove(index);

            return index;
        }
        /// <summary>
        /// 가방에서 지정된 아이템 찾기
        /// </summary>
        /// <param name="itemHandle">아이템 핸들</param>
        /// <param name="position">아이템 위치</param>
        /// <returns>성공 유무</returns>
        public bool SearchPosition(ulong itemHandle, out uint position)
        {
            // A position of 0 is only meaningful when the method returns true.
            position = 0;

            foreach (global::System.Collections.Generic.KeyValuePair<uint, Package.Item> kvp in this._dicItem)
            {
                if (itemHandle.Equals(kvp.Value.Handle) == false)
                {
                    continue;
                }

                position = kvp.Key;

                return true;
            }

            return false;
        }
        #endregion

        #region 서브 클래스
        /// <summary>
        /// One bag slot. Handle identifies the item instance, Flyweight holds the table data and
        /// StackCount is the quantity.
        /// </summary>
        public class Item
        {
            public ulong Handle { get; set; }
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Flyweight { get; set; }
            public int StackCount { get; set; }
            public bool IsNew { get; set; }

            public Item()
            {
            }
        }
        #endregion
    }
}
