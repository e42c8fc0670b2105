/*
 * Loads the "Client.Texture" sheet of indexed, coded texture rows, each with a default path and an
 * iOS path. When a row loads, the hook registers both paths in the shared asset container. It
 * stores the two returned assets on the row, so both are reachable from it. The facade is a lazily
 * created singleton.
 */
using NBase.NObject.NFlyweight;
using Swift.Infra.NFlyweight;
using Index = Swift.Infra.NFlyweight.Index;
using System;
using System.Collections.Generic;

namespace ClientLogic.Table.NFlyweight.NTexture
{
    public class Texture
    {
        [Flyweight("Client.Texture")]
        public class Flyweight : AFlyweight
        {
            public Index Index;
            public Code Code;
            public Text ResourcePath;
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;

            public Text ResourcePath_iOS;
            public NBase.NObject.NFlyweight.Asset AssetFlyweight_iOS;
			
            public Flyweight()
            {
                this.Index = new Index("Index", this);
                this.Code = new Code("Code", this);
                this.ResourcePath = new Text("ResourcePath", this);
				
				// Both paths default to the empty string, so a row missing either column still
				// hands a string, not a missing value, to the asset container in OnAfterLoad.
				this.ResourcePath.SetDefault(string.Empty);
				this.ResourcePath_iOS = new Text("ResourcePath_iOS", this);
				this.ResourcePath_iOS.SetDefault(string.Empty);
            }
        }
        
        class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                var texture = (flyweight as Flyweight);
                // Both inserts run for each loaded row, even when one path is empty. Each passes
                // false as the flag, unlike Sound, which passes true.
                texture.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(texture.ResourcePath.Value, false);
                texture.AssetFlyweight_iOS = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(texture.ResourcePath_iOS.Value, false);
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
            { }
            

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
