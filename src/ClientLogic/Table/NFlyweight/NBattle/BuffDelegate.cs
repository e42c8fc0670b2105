/*
 * Declares the "Client.BuffDelegate" table row, made of a code key and an optional reference to a
 * Dummy row. The DelegateeDummy property resolves that reference against the Dummy facade's binary
 * container on first use, and the facade singleton is created lazily.
 */
using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NBattle
{
    /// <summary>
    /// 버프의 발동 연출을 담당
    /// </summary>
    public class BuffDelegate
    {
        [Flyweight ("Client.BuffDelegate")]
        public class Flyweight : AFlyweight
        {
            // Code
            public Code Code;

            // DelegateeDummy
            public CodeRef<NDummy.Dummy.Flyweight> ToolkitDelegateeDummy;

            private NDummy.Dummy.BinaryFlyweight dummy;
            /// <summary>
            /// Looks up the referenced code in NDummy.Dummy's BinaryContainer and caches a hit in
            /// dummy. A null result is not cached, so a lookup that finds nothing runs again on the
            /// next read.
            /// </summary>
            public NDummy.Dummy.BinaryFlyweight DelegateeDummy
            {
                get
                {
                    if (dummy == null)
                        dummy = NDummy.Dummy.Static.Instance.BinaryContainer.SearchCode (ToolkitDelegateeDummy.Value);
                    return dummy;
                }
            }

            public Flyweight ()
            {
                Code = new Code ("Code", this);
                ToolkitDelegateeDummy = new CodeRef<NDummy.Dummy.Flyweight> ("DelegateeDummy", this);
                // Makes the Dummy reference nullable, so rows may leave DelegateeDummy empty.
                ToolkitDelegateeDummy.SetNullable ();
            }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad (AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink ()
            {
            }

            public void OnAfterValidate ()
            {
            }
        }

        public class Static : Facade<Flyweight>
        {
            static Static instance = null;
            /// <summary>
            /// Builds the facade on the first read rather than at type initialization.
            /// </summary>
            public static Static Instance { get { 
                    if (instance == null)
                        instance = new Static ();
                    return instance; } }
            public Static () : base (new Extend ()) {}
        }
    }
}
