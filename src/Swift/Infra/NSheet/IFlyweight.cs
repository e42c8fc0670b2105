/*
 * Base for row objects built from sheet rows: a subclass overrides the Load overload matching how
 * its rows are keyed (by nothing, code, index, or both), and an overload left alone stops on
 * Trace.Assert(false).
 */
using System.Collections.Generic;

namespace Swift.Infra.NSheet
{
    public abstract class IFlyweight
    {
        public virtual void Load(Dictionary<string, string> row)
        {
            Trace.Assert(false);
        }

        public virtual void Load(string code, Dictionary<string, string> row)
        {
            Trace.Assert(false);
        }

        public virtual void Load(ushort index, Dictionary<string, string> row)
        {
            Trace.Assert(false);            
        }

        public virtual void Load(string code, ushort index, Dictionary<string, string> row)
        {
            Trace.Assert(false);
        }

        public abstract void Link();
        public abstract void Validate();
    }
}
