/*
 * Tracks set-item effect draw requests per control type. DrawData is one request keyed by Index; a
 * DrawManager holds the requests for one ControlType, and the Static singleton maps each
 * ControlType to a registered DrawManager. Insert stores the request, registers the manager if its
 * type has none, and asks CharacterDummy to update the set-items effect; Remove and Clear drop the
 * registry entry once the manager is empty.
 */
namespace NGameObject.NObject.NField.NEffect.NDummySetItemData
{
    using global::System.Linq;
    using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight;
    using static Logic.NFeature.NProperty.Suit;

    public class DrawData
    {
        public int Index;
        public Creature Creature;
        public UISprite BackgroundSprite;
        public int CharacterRanderQueOrder;
        public ClientLogic.Table.NFlyweight.NItem.SetEffect.Flyweight SetEffectFlyweight;
        public global::System.Collections.Generic.Dictionary<BinaryFlyweight, ViewSetItemBundle> SetItemsTree;

        public DrawData()
        {
            // Index is the manager's lookup key, so it must be set before Insert.
            this.Index = -1;
            this.Creature = null;
            this.BackgroundSprite = null;
            this.CharacterRanderQueOrder = 0;
            this.SetEffectFlyweight = null;
            this.SetItemsTree = new global::System.Collections.Generic.Dictionary<BinaryFlyweight, ViewSetItemBundle>();
        }
    }

    public class DrawManager
    {
        private ControlType controlType;
        private global::System.Collections.Generic.Dictionary<int, DrawData> drawDataTree;

        public DrawManager(ControlType controlType)
        {
            this.controlType = controlType;
            this.drawDataTree = new global::System.Collections.Generic.Dictionary<int, DrawData>();
        }

        public int GetCount()
        {
            return this.drawDataTree.Count();
        }

        public DrawData Search(int index)
        {
            DrawData ret = null;
            this.drawDataTree.TryGetValue(index, out ret);
            return ret;
        }

        public void Insert(DrawData drawData)
        {
            // Dictionary.Add throws on a duplicate Index, so an index must be removed before it is
            // inserted again.
            this.drawDataTree.Add(drawData.Index, drawData);
            DrawManager data = null;
            Static.Instance.DrawManagerTree.TryGetValue(controlType, out data);
            // If another manager is already registered for this control type, it stays registered
            // and this one is not added.
            if (data == null)
            {
                Static.Instance.DrawManagerTree.Add(controlType, this);
            }
            NGameProcess.NField.NFunction.CharacterDummy.UpdateSetItemsEffect(controlType, drawData);
        }

        public void Remove(int index)
        {
            this.drawDataTree.Remove(index);
            // Removing an absent index changes nothing; the registry entry for the control type
            // goes when the last request leaves.
            if (this.drawDataTree.Count == 0)
            {
                Static.Instance.DrawManagerTree.Remove(controlType);
            }
        }

        public void Clear()
        {
            this.drawDataTree.Clear();
            Static.Instance.DrawManagerTree.Remove(controlType);
        }
    }

    public class Static
    {
        /// <summary>
        /// Created by the static initializer, so the registry exists before first use.
        /// </summary>
        private static Static instance = new Static();
        public static Static Instance
        {
            get
            {
                return NGameObject.NObject.NField.NEffect.NDummySetItemData.Static.instance;
            }
        }
        public global::System.Collections.Generic.Dictionary<ControlType, DrawManager> DrawManagerTree = new global::System.Collections.Generic.Dictionary<ControlType, DrawManager>();
    }
}
