/*
 * MapMove rows each have a Code, an Index and two Place references by code, BeautyShopPlace and
 * HairShopPlace. The Extend hooks are empty, and Static is the single facade, which also exposes a
 * KeyTree dictionary of row lists by string key and a TypeRegister.
 */
using System.Collections.Generic;

namespace Logic.NTable.NFlyweight.NStore
{
    public class MapMove
    {
        [Swift.Infra.NFlyweight.Flyweight("MapMove")]
        public class Flyweight : Swift.Infra.NFlyweight.AFlyweight
        {
            public readonly Swift.Infra.NFlyweight.Code Code;
            public readonly Swift.Infra.NFlyweight.Index Index;
            public readonly Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight> BeautyShopPlace;
            public readonly Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight> HairShopPlace;

            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Index = new Swift.Infra.NFlyweight.Index("Index", this);
                BeautyShopPlace = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight>("BeautyShopPlace", this);
                HairShopPlace = new Swift.Infra.NFlyweight.CodeRef<Logic.NTable.NFlyweight.NWorld.Place.Flyweight>("HairShopPlace", this);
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
            }

            public void OnAfterValidate()
            {
            }

            #endregion
        }

        public class Static : Swift.Infra.NFlyweight.Facade<Flyweight>
        {
            /// <summary>
            /// KeyTree returns this same dictionary object, so callers that read it can also add or
            /// remove its entries.
            /// </summary>
            private Dictionary<string, List<Flyweight>> keyTree = new Dictionary<string, List<Flyweight>>();
            private static readonly Static instance = new Static();
            public static Static Instance { get { return instance; } }
            public Dictionary<string, List<Flyweight>> KeyTree { get { return keyTree; } }
            /// <summary>
            /// keyTree and TypeRegister are instance fields, so their initializers run when the
            /// singleton is built, before Instance is first returned.
            /// </summary>
            public Static() : base(new Extend()) { }

            public Swift.Infra.NFlyweight.Register TypeRegister = new Swift.Infra.NFlyweight.Register();
        }
    }
}
