/*
 * TrampolineType rows are identified by Code and hold three integers: JumpHeight, RiseSpeed and
 * DirectionSpeed. The row constructor builds those columns bound to the row, the Extend hooks are
 * empty, and Static is the shared facade that holds the loaded rows.
 */
namespace Logic.NTable.NFlyweight.NStatic
{
    // * 파일명 : TrampolineType
    // * 설  명 : 트램폴린 종류 테이블
    // * 버전   : N1 코드테이블

    public class TrampolineType
    {
        [Swift.Infra.NFlyweight.Flyweight("TrampolineType")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Code Code;
            public readonly Swift.Infra.NFlyweight.Integer JumpHeight;
            public readonly Swift.Infra.NFlyweight.Integer RiseSpeed;
            public readonly Swift.Infra.NFlyweight.Integer DirectionSpeed;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                JumpHeight = new Swift.Infra.NFlyweight.Integer("JumpHeight", this);
                RiseSpeed = new Swift.Infra.NFlyweight.Integer("RiseSpeed", this);
                DirectionSpeed = new Swift.Infra.NFlyweight.Integer("DirectionSpeed", this);
            }
        }

        /// <summary>
        /// Nothing is derived or checked after load, link or validate for this table.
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
            /// One instance, created on first use of Static and returned by Instance.
            /// </summary>
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }
        }
    }
}
