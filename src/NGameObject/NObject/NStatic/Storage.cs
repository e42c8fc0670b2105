namespace NGameObject.NObject.NStatic
{
    /// <summary>
    /// Warehouse slots keyed by index. It has the same slot rules as Package but no stack count or
    /// new flag.
    /// </summary>
    public class Storage
    {
        #region 멤버 변수
        /// <summary>
        /// 아이템 핸들, 아이템 정보
        /// </summary>
        private global::System.Collections.Generic.Dictionary<uint, Storage.Item> _dicItem;
        #endregion

        #region 생성자
        /// <summary>
        /// 생성자 입니다.
        /// </summary>
        public Storage()
        {
            this._dicItem = new global::System.Collections.Generic.Dictionary<uint, Item>();
        }
        #endregion

        #region 프로퍼티
        /// <summary>
        /// 아이템 핸들, 아이템 정보
        /// </summary>
        public global::System.Collections.Generic.Dictionary<uint, Storage.Item> DicItem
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
            // Returns the lowest free index, so freed slots are reused first. With slots 0 and 2
            // used, it returns 1.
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
        /// 아이템을 사용하지 않는 인덱스에 넣는다.
        /// </summary>
        /// <returns>아이템을 넣은 위치</returns>
        public uint Put(
            ulong itemHandle,
            Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight flyweight)
        {
            uint index = GetEmptyIndex();

            Storage.Item item = new Storage.Item();

            item.Handle = itemHandle;
            item.Flyweight = flyweight;

            // Add cannot collide, because GetEmptyIndex only returns an absent key.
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
            // If the handle is not found, index stays 0 and slot 0 is removed. A return of 0 is
            // therefore ambiguous.
            uint index = 0;

            foreach (global::System.Collections.Generic.KeyValuePair<uint, Storage.Item> kvp in this._dicItem)
            {
                if (itemHandle.Equals(kvp.Value.Handle) == false)
                {
                    continue;
                }

                index = kvp.Key;

                break;
            }

            this._dicItem.Remove(index);

            return index;
        }
        /// <summary>
        /// 창고에서 지정된 아이템 찾기
        /// </summary>
        /// <param name="itemHandle">아이템 핸들</param>
        /// <param name="position">위치 출력</param>
        /// <returns> 성공 유무</returns>
        public bool SearchPosition(ulong itemHandle, out uint position)
        {
            // A position of 0 is only meaningful when the method returns true.
            position = 0;

            foreach (global::System.Collections.Generic.KeyValuePair<uint, Storage.Item> kvp in this._dicItem)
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
        public class Item
        {
            /// <summary>
            /// 핸들
            /// </summary>
            public ulong Handle { get; set; }
            /// <summary>
            /// 플라이웨이트
            /// </summary>
            public Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight Flyweight { get; set; }

            /// <summary>
            /// 생성자입니다.
            /// </summary>
            public Item()
            {
            }
        }
        #endregion
    }
}
