/*
 * TutorialSkip rows carry only a Code and an Index. The Flyweight constructor creates both columns
 * bound to the row, the Extend hooks do nothing, and Static is the shared facade through which the
 * rows are read.
 */
namespace Logic.NTable.NFlyweight.NStatic
{
    // * 파일명 : TutorialSkip
    // * 설  명 : 튜토리얼 건너 뛰기 다이얼로그 정보 테이블
    // * 규칙   :
    //          1. 필드 Index와 변수명 Index는 변경을 금합니다.
    // * 버전   : P0 In-Out 파일럿 코드 테이블

    public class TutorialSkip
    {
        [Swift.Infra.NFlyweight.Flyweight("TutorialSkip")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Code Code;
            public readonly Swift.Infra.NFlyweight.Index Index;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
            }
        }

        /// <summary>
        /// Every hook is empty, so the table is used exactly as loaded.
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
            /// Created once on first use; Instance always returns it.
            /// </summary>
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }
        }
    }
}
