/*
 * MapleGrade rows each hold an Index, an OverallLevel, message and icon texts, a Blessing
 * referenced by code and an optional Next row referenced by index. After linking, the Extend hook
 * walks the container and stores its first row in Static.First.
 */
namespace Logic.NTable.NFlyweight.NStatic
{
    // * 파일명 : MapleGrade
    // * 설  명 : 메이플 전체 레벨 등급 정보 테이블
    // * 규칙   :
    //          1. 'OverallLevel'는 연속되는 수를 사용해야 합니다.
    // * 버전   : N1 코드테이블

    public class MapleGrade
    {
        [Swift.Infra.NFlyweight.Flyweight("MapleGrade")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Index Index;
            public readonly Swift.Infra.NFlyweight.Integer OverallLevel;
            public readonly Swift.Infra.NFlyweight.Text MessageCode;
            public readonly Swift.Infra.NFlyweight.Text IconName;
            public readonly Swift.Infra.NFlyweight.CodeRef<Blessing.Flyweight> Blessing;
            public readonly Swift.Infra.NFlyweight.IndexRef<Flyweight> Next;

            public Flyweight()
            {
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                OverallLevel = new Swift.Infra.NFlyweight.Integer("OverallLevel", this);
                MessageCode = new Swift.Infra.NFlyweight.Text("MessageCode", this);
                IconName = new Swift.Infra.NFlyweight.Text("IconName", this);
                Blessing = new Swift.Infra.NFlyweight.CodeRef<Blessing.Flyweight>("Blessing", this);
                Next = new Swift.Infra.NFlyweight.IndexRef<Flyweight>("Next", this);
                // Next may be left empty, which lets a row have no following grade.
                Next.SetNullable();
            }
        }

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
                // First is taken in the container's enumeration order, not by OverallLevel; if the
                // container is empty the loop never runs and First is left unchanged.
                Flyweight firstflyweight = null;

                var iter = Static.Instance.Container.GetEnumerator();
                while (iter.MoveNext())
                {
                    var flyweight = iter.Current as Flyweight;

                    if (firstflyweight == null)
                        firstflyweight = flyweight;

                    // Assigned on every pass, but the value stays the first row, since
                    // firstflyweight is set only once.
                    Static.Instance.First = firstflyweight;
                }
            }

            public void OnAfterValidate()
            {
            }

            #endregion
        }

        public class Static: Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Static() : base(new Extend()) { }

            /// <summary>
            /// Public field written by OnAfterLink; null before that hook runs.
            /// </summary>
            public Flyweight First;
        }
    }
}
