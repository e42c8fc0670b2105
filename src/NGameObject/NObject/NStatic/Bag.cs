/*
 * Keeps one Place per package-slot table entry in a dictionary and creates each place lazily on
 * first lookup. Enumeration yields the slot-to-place pairs in dictionary order, and Clear drops
 * every place.
 */
namespace NGameObject.NObject.NStatic  { 
    using NGameObject.NObject.NStatic.NBag;
    using global::System.Collections;
    using global::System.Collections.Generic;

    using Logic.NTable.NFlyweight;
    /// <summary>
    /// 개인 주머니. 장비 아이템
    /// </summary>
    public class Bag : IEnumerable<KeyValuePair<Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight, NGameObject.NObject.NStatic.NBag.Place>>
    {
        private Dictionary<Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight, NGameObject.NObject.NStatic.NBag.Place> dicPlace;

        public Bag()
        {
            this.dicPlace = new Dictionary<Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight, Place>();
        }

        /// <summary>
        /// Both enumerators walk the dictionary directly, so calling Search with a new key during
        /// enumeration makes the enumerator throw.
        /// </summary>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.dicPlace.GetEnumerator();
        }
        //===================================
        //기본
        //스킬
        //퀵슬롯
        //===================================
        /// <summary>
        /// 칸을 찾음. 칸이 없으면 기본 없음으로 생성후 리턴
        /// </summary>
        /// <param name="placeFlyweight">iTem, SkillPlace, QuickSlot</param>
        public NGameObject.NObject.NStatic.NBag.Place Search(Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight placeFlyweight)
        {
            NGameObject.NObject.NStatic.NBag.Place place;
            bool exist = this.dicPlace.TryGetValue(placeFlyweight, out place);
            // Search never returns null: an unknown slot gets a new empty Place stored under it,
            // and a second call with the same key returns that same object.
            if( exist == false)
            {
                place = new NGameObject.NObject.NStatic.NBag.Place();
                this.dicPlace.Add(placeFlyweight, place);
            }
            return place;
        }

        public void Clear()
        {
            this.dicPlace.Clear();
        }

        public IEnumerator<KeyValuePair<Logic.NTable.NFlyweight.NItem.PackagePlace.Flyweight, NGameObject.NObject.NStatic.NBag.Place>> GetEnumerator()
        {
            return this.dicPlace.GetEnumerator();
        }
    }
}
