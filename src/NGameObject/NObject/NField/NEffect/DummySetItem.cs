/*
 * Plain, non-pooled data holders for the dummy set-item effect: DummySetItemRoot keeps the control
 * type, index, set-effect table row, background sprite and render queue order fixed at
 * construction, and DummySetItem pairs such a root with one Visual. Neither type has a release
 * step.
 */
namespace NGameObject.NObject.NField.NEffect
{
    public class DummySetItemRoot
    {
        public DummySetItemRoot(NDummySetItemData.ControlType controlType, int index, ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight flyweight, UISprite backgroundSprite, int characterRanderQueOrder)
        {
            this.ControlType      = controlType;
            this.Index            = index;
            this.Flyweight        = flyweight;
            this.BackgroundSprite = backgroundSprite;
            this.CharacterRanderQueOrder = characterRanderQueOrder;
        }

        public NDummySetItemData.ControlType    ControlType     { get; private set; }
        public int                              Index           { get; private set; }
        public ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight Flyweight { get; private set; }
        public UISprite                         BackgroundSprite            { get; private set; }
        public int                              CharacterRanderQueOrder     { get; private set; }
    }

    public class DummySetItem : NBase.ALogicObject
    {
        /// <summary>
        /// Unlike the pooled effect types, this is built with new and keeps its root and visual for
        /// its lifetime, as both setters are private.
        /// </summary>
        public DummySetItem(DummySetItemRoot root, NCommon.Visual visual)
        {
            this.Root   = root;
            this.Visual = visual;
        }
        public DummySetItemRoot Root                    { get; private set; }
        public NCommon.Visual Visual            { get; private set; }
    }
}
