using System.Collections.Generic;
using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NEffect
{
    /// <summary>
    /// Full-screen effects by code: textures shown in turn for a life time, looped and faded in
    /// and out. Times are in milliseconds.
    /// </summary>
    public class ScreenFx
    {
        /// <summary>
        /// One texture of the effect; the list ends at the first element without a path.
        /// </summary>
        public class TextureElement : AElement
        {
            public Text Path;
            public NBase.NObject.NFlyweight.Asset AssetFlyweight;

            public TextureElement()
            {
                Path = new Text("Path", this);
            }
        }

        [Flyweight("Client.ScreenFx")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Integer LifeTime;
            public Integer LoopCount;
            public Integer FadeInTime;
            public Integer FadeOutTime;
            public Elements<TextureElement> TextureElements;

            public Flyweight()
            {
                Code = new Code("Code", this);
                LifeTime = new Integer("LifeTime", this);
                LoopCount = new Integer("LoopCount", this);
                FadeInTime = new Integer("FadeInTime", this);
                FadeOutTime = new Integer("FadeOutTime", this);
                TextureElements = new Elements<TextureElement>("Texture", this);

                // Shown once with no fade unless the row says otherwise.
                LoopCount.SetDefault(1);
                FadeInTime.SetDefault(0);
                FadeOutTime.SetDefault(0);
            }
        }

        class Extend : IExtend
        {
            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
                foreach (TextureElement element in (flyweight as Flyweight).TextureElements)
                {
                    element.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(element.Path.Value, false);
                }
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
            static Static instance = new Static();
            public static Static Instance { get { return instance; } }

            public Static() : base(new Extend())
            {
            }
        }
    }
}
