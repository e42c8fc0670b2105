/*
 * Describes the CharacterSlotAbility table. Each row carries an Index, a SlotIndex, a
 * TitleLanguage text and a Character array whose elements pair a RequiredLevel with a Blessing row
 * referenced by code. The nested Flyweight builds these columns in its constructor. The private
 * Extend supplies load, link and validate hooks, all empty here, and the Static facade, built with
 * that Extend, is the single shared access point to the rows.
 */
namespace Logic.NTable.NFlyweight.NStatic
{
    // * 파일명 : CharacterSlotAbility
    // * 설  명 : 능력별 캐릭터 슬롯 정보 테이블
    // * 규칙   :
    //          1. 'SlotIndex'에 선언된 순서대로 Character 배열이 세팅되어 있어야 합니다.
    //          2. 필드 Index와 변수명 Index는 변경을 금합니다.
    // * 버전   : N1 코드테이블

    public class CharacterSlotAbility
    {
        /// <summary>
        /// One entry of the Character array; both columns are built with their column name and this
        /// element as owner.
        /// </summary>
        public class CharacterElement : Swift.Infra.NFlyweight.AElement
        {
            public readonly Swift.Infra.NFlyweight.Integer RequiredLevel;
            public readonly Swift.Infra.NFlyweight.CodeRef<Blessing.Flyweight> Blessing;

            public CharacterElement()
            {
                RequiredLevel = new Swift.Infra.NFlyweight.Integer("RequiredLevel", this);
                Blessing = new Swift.Infra.NFlyweight.CodeRef<Blessing.Flyweight>("Blessing", this);
            }
        }

        [Swift.Infra.NFlyweight.Flyweight("CharacterSlotAbility")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Index Index;
            public readonly Swift.Infra.NFlyweight.Integer SlotIndex;
            public readonly Swift.Infra.NFlyweight.Text TitleLanguage;
            public readonly Swift.Infra.NFlyweight.Elements<CharacterElement> Character;

            public Flyweight()
            {
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                SlotIndex = new Swift.Infra.NFlyweight.Integer("SlotIndex", this);
                TitleLanguage = new Swift.Infra.NFlyweight.Text("TitleLanguage", this);
                Character = new Swift.Infra.NFlyweight.Elements<CharacterElement>("Character", this);
            }

        }

        /// <summary>
        /// All three hooks are empty, so rows are kept exactly as the facade loads and links them.
        /// </summary>
        private class Extend : Swift.Infra.NFlyweight.IExtend
        {
            public Extend()
            {
            }

            #region implemented abstract members of IExtend

            public void OnAfterLoad(Swift.Infra.NFlyweight.AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }

            #endregion
        }

        public class Static: Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            /// <summary>
            /// Created once when Static is first used; Instance always returns this object.
            /// </summary>
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }
        }
    }
}
