/*
 * Maps each font colour to one FontPool. Add throws on a colour that is already present
 * (Dictionary.Add), and Search returns null for a colour with no pool.
 */
using System.Collections.Generic;

namespace NGameObject.NObject.NField.NDamageFont
{
    public class FontPoolPackage
    {
        private readonly Dictionary<EFontColor, FontPool> _dicPool;

        public FontPoolPackage()
        {
            _dicPool = new Dictionary<EFontColor, FontPool>();
        }

        public void Add(EFontColor type, FontPool pool)
        {
            _dicPool.Add(type, pool);
        }

        public FontPool Search(EFontColor type)
        {
            if (_dicPool.ContainsKey(type) == false) return null;
            return _dicPool[type];
        }
    }
}
