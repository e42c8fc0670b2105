/*
 * Loads the "Client.Sound" sheet, where each row carries an index, a code and a resource path.
 * Right after a row loads, the Extend hook registers that path in the shared asset container. It
 * keeps the returned asset on the row, so later code reaches the asset through the sound row. The
 * facade is a lazily created singleton.
 */
using NBase.NObject.NFlyweight;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using System;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NSound
{
    public class Sound
    {
        [Flyweight("Client.Sound")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Index Index;
            public Text Path;


            /// <summary>
            /// Not read from the sheet; OnAfterLoad fills it from the Path value.
            /// </summary>
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;

            public Flyweight()
            {
                this.Index = new Index("Index", this);
                this.Code = new Code("Code", this);
                this.Path = new Text("Path", this);
            }
        }
        
        class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var sound = (flyweight as Flyweight);
                // Passes true as the second argument, whereas Texture passes false for its paths.
                sound.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(sound.Path.Value, true);
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
            }
        }    
        
        public class Static : Facade<Flyweight>
        {
            static Static instance = null;

            public Static()
                : base(new Extend())
            {
            }

            /// <summary>
            /// Built on first access; the base constructor receives a new Extend, so the load hook
            /// belongs to this facade.
            /// </summary>
            public static Static Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new Static();
                    }

                    return instance;
                }
            }
        }
    }
}
