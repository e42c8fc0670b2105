/*
 * Shapes the LevelAbility table. Each row has an Index, a RequiredLevel and an Ability array whose
 * elements pair a Count with a Blessing referenced by code. The Flyweight constructor creates the
 * columns bound to the row, the Extend hooks are all empty, and Static is the single facade
 * through which the rows are reached.
 */
namespace Logic.NTable.NFlyweight.NStatic
{
    // * 파일명 : LevelAbility
    // * 설  명 : 캐릭터 레벨별 얻는 혜택 및 능력
    // * 규칙   :
    //          1. 'RequiredLevel'에 선언된 순서대로 Ability 배열이 세팅되어 있어야 합니다.
    //          2. 필드 Index와 변수명 Index는 변경을 금합니다.
    // * 버전   : N1 코드테이블

    public class LevelAbility
    {
        /// <summary>
        /// One Ability array entry; Count is a plain integer and Blessing points at a row of the
        /// Blessing table by code.
        /// </summary>
        public class AbilityElement : Swift.Infra.NFlyweight.AElement
        {
            public readonly Swift.Infra.NFlyweight.Integer Count;
            public readonly Swift.Infra.NFlyweight.CodeRef<Blessing.Flyweight> Blessing;

            public AbilityElement()
            {
                Count = new Swift.Infra.NFlyweight.Integer("Count", this);
                Blessing = new Swift.Infra.NFlyweight.CodeRef<Blessing.Flyweight>("Blessing", this);
            }
        }

        [Swift.Infra.NFlyweight.Flyweight("LevelAbility")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Index Index;
            public readonly Swift.Infra.NFlyweight.Integer RequiredLevel;
            public readonly Swift.Infra.NFlyweight.Elements<AbilityElement> Ability;

            public Flyweight()
            {
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                RequiredLevel = new Swift.Infra.NFlyweight.Integer("RequiredLevel", this);
                Ability = new Swift.Infra.NFlyweight.Elements<AbilityElement>("Ability", this);
            }
        }

        /// <summary>
        /// No per-row work is done after load, link or validate.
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
            /// Single instance shared by every caller through Instance.
            /// </summary>
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }
        }
    }
}
