/*
 * Builds and refreshes the preview character of the crystal shop cart. equipDataTree maps each
 * part code to one item flyweight; Insert and Remove edit it, dropping items on the same part or
 * on incompatible parts, and previewTree is a separate map kept the same way. DrawDummyPC creates
 * the creature from the user's suit on first use, or otherwise redraws it from equipDataTree. It
 * then rebuilds the set-item effects through a DrawManager. Init clears the equipment map and
 * destroys the creature, so the next draw starts again from the suit.
 */
using System.Collections.Generic;
using Logic.NTable.NFlyweight.NItem;
using Logic.NFeature.NProperty;
using UIBase;
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NGameObject.NObject.NField.NEffect.NDummySetItemData;

namespace NGameObject.NControl.NCristalShop.NCart.NPreviewDraw
{
    using Suit = Logic.NFeature.NProperty.Suit;
    public class Character
    {
        public UISprite AttachPoint { get; set; }

        /// <summary>
        /// Draw data shared by the create and update paths; filled from the player property and
        /// viewList, then saved.
        /// </summary>
        CharacterDrawData CharacterDrawData = new CharacterDrawData();

        /// <summary>
        /// Maps a part code to the item drawn on that part, so it holds at most one item per part
        /// code.
        /// </summary>
        Dictionary<string, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> equipDataTree;
        private Dictionary<string, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> previewTree;
        /// <summary>
        /// The items from equipDataTree that are actually drawn; GenerateViewList rebuilds it
        /// before each draw.
        /// </summary>
        private List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight> viewList;

        /// <summary>
        /// Holds set-item effect draw data under index 0 or 1; SetEffectUpdate alternates between
        /// the two.
        /// </summary>
        DrawManager SetEffectDrawManager = new DrawManager(ControlType.CristalShop);
        public Creature Creature = null;

        public Character()
        {
            this.equipDataTree = new Dictionary<string, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
            this.previewTree = new Dictionary<string, Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
            this.viewList = new List<Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight>();
        }

        /// <summary>
        /// Leaves previewTree untouched. Destroying Creature makes the next DrawDummyPC call create
        /// it again from the suit.
        /// </summary>
        public void Init()
        {
            this.equipDataTree.Clear();
            this.viewList.Clear();

            this.SetEffectDrawManager.Clear();

            if (this.Creature != null)
            {
                GameObject.Destroy(this.Creature.GameObject);
                this.Creature = null;
            }
        }

        /// <summary>
        /// True if the item's own part code, or any of its incompatible part codes, is already in
        /// equipDataTree, which is when Insert would drop an entry.
        /// </summary>
        public bool IsExistParts(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight)
        {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = ItemFlyweight.Equip.Parts;
            bool isExist = this.equipDataTree.ContainsKey(partsFlyweight.Code.Value);
            if (isExist == true)
            {
                return isExist;
            }

            foreach (Logic.NTable.NFlyweight.NItem.Parts.IncompatibleParts incompatibleParts in partsFlyweight.IncompatiblePartsElements)
            {
                isExist = this.equipDataTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true)
                {
                    return isExist;
                }
            }
            return isExist;
        }

        /// <summary>
        /// Same check as IsExistParts, made against previewTree.
        /// </summary>
        public bool IsPreviewTreeExistParts(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight)
        {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = ItemFlyweight.Equip.Parts;
            bool isExist = this.previewTree.ContainsKey(partsFlyweight.Code.Value);
            if (isExist == true)
            {
                return isExist;
            }

            foreach (Logic.NTable.NFlyweight.NItem.Parts.IncompatibleParts incompatibleParts in partsFlyweight.IncompatiblePartsElements)
            {
                isExist = this.previewTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true)
                {
                    return isExist;
                }
            }
            return isExist;
        }

        /// <summary>
        /// Removes the entries on the item's part and on each incompatible part, then adds the
        /// item. For an item on part A that is incompatible with B, both A and B are cleared and
        /// the item is stored under A. The earlier removal of A keeps the final Add from meeting a
        /// duplicate key.
        /// </summary>
        public void Insert(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight)
        {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = ItemFlyweight.Equip.Parts;
            bool isExist = this.equipDataTree.ContainsKey(partsFlyweight.Code.Value);
            if (isExist == true)
            {
                this.equipDataTree.Remove(ItemFlyweight.Equip.Parts.Code.Value);
            }

            foreach (Logic.NTable.NFlyweight.NItem.Parts.IncompatibleParts incompatibleParts in partsFlyweight.IncompatiblePartsElements)
            {
                isExist = this.equipDataTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true)
                {
                    this.equipDataTree.Remove(incompatibleParts.CodeRef.Flyweight.Code.Value);
                }
            }
            
            this.equipDataTree.Add(partsFlyweight.Code.Value, ItemFlyweight);

        }

        /// <summary>
        /// Removes whatever item is stored under this item's part code, which need not be this
        /// item; a missing key does nothing.
        /// </summary>
        public void Remove(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight)
        {
            this.equipDataTree.Remove(ItemFlyweight.Equip.Parts.Code.Value);
        }

        /// <summary>
        /// Mirrors Insert for previewTree; the drawing methods here read only equipDataTree.
        /// </summary>
        public void InsertPreviewTree(Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight ItemFlyweight)
        {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFlyweight = ItemFlyweight.Equip.Parts;
            bool isExist = this.previewTree.ContainsKey(partsFlyweight.Code.Value);
            if (isExist == true)
            {
                this.previewTree.Remove(ItemFlyweight.Equip.Parts.Code.Value);
            }

            foreach (Logic.NTable.NFlyweight.NItem.Parts.IncompatibleParts incompatibleParts in partsFlyweight.IncompatiblePartsElements)
            {
                isExist = this.previewTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true)
                {
                    this.previewTree.Remove(incompatibleParts.CodeRef.Flyweight.Code.Value);
                }
            }

            this.previewTree.Add(partsFlyweight.Code.Value, ItemFlyweight);

        }

        public void RemoveAllPreviewTree()
        {
            this.previewTree.Clear();
        }

        public void DrawDummyPC()
        {
            if (this.Creature == null)
            {
                this.CreateDummyPC();
            }
            else
            {
                this.UpdateDrawDummyPC();
            }

            this.SetEffectUpdate();
        }

        private void CreateDummyPC()
        {
            // Seeds equipDataTree from the user's suit, skipping invisible parts. Entries already
            // present, such as items inserted after Init, win over suit items on the same part,
            // and incompatible parts are not checked here.
            Suit suit = Logic.Static.Entity.User.Property.Suit;
            foreach (var pair in suit.SlotTree)
            {
                if (false == pair.Value.Item.Base.Flyweight.Equip.Parts.Visible.Value)
                {
                    continue;
                }

                // 겹침방지
                if (this.equipDataTree.ContainsKey(pair.Value.Item.Base.Flyweight.Equip.Parts.Code.Value) == true)
                {
                    continue;
                }

                this.equipDataTree.Add(pair.Value.Item.Base.Flyweight.Equip.Parts.Code.Value, pair.Value.Item.Base.Flyweight);
            }

            this.GenerateViewList();

            Logic.NFeature.NProperty.Player playerProp = Logic.Static.Entity.User.Property.Player;
            NGameProcess.NStatic.NFunction.CharacterDrawData.Update(this.CharacterDrawData, playerProp, this.viewList);
            // On creation there is no earlier data, so PrevData is cleared before saving.
            this.CharacterDrawData.PrevData = null;
            this.CharacterDrawData.Save();

            int uiMainLayerNumber = LayerMask.NameToLayer("UIMain");

            Creature creature = NGameProcess.NCreature.Character.AddUICreatureComponent
                (
                this.AttachPoint.gameObject, false, uiMainLayerNumber, this.AttachPoint, this.CharacterDrawData, true);

          
            float orthographicSize = UIBase.UIMain.Instance.CameraManager.MainCamera.orthographicSize;

            // ratio is the integer part of UiRatio and remainder its fraction; ratio is rounded up
            // when the fraction is at least 0.85. The base scale of (2,2,1) changes only when
            // UiRatio is within 0.15 of a whole number: UiRatio 1.9 with orthographicSize 1 gives
            // ratio 2 and a scale of 1, while UiRatio 1.5 keeps a scale of 2.
            if (UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl)
            {
                float ratio;
                float remainder;
                ratio = (int)(UIBase.UIMain.Instance.CameraManager.UiRatio / 1);
                remainder = UIBase.UIMain.Instance.CameraManager.UiRatio % 1;

                if (remainder >= 0.85)
                {
                    ratio += 1;
                }

                creature.GameObject.transform.localScale = new Vector3(2, 2, 1);

                // A negative orthographic size multiplies by ratio instead of dividing; in both
                // cases z is set back to 1 afterwards.
                if (orthographicSize < 0)
                {
                    if (remainder <= 0.15 || remainder >= 0.85)
                    {
                        creature.GameObject.transform.localScale = creature.GameObject.transform.localScale * ratio;
                        creature.GameObject.transform.localScale = creature.GameObject.transform.localScale * orthographicSize;
                    }
                }
                else
                {
                    if (remainder <= 0.15 || remainder >= 0.85)
                    {
                        creature.GameObject.transform.localScale = creature.GameObject.transform.localScale / ratio;
                        creature.GameObject.transform.localScale = creature.GameObject.transform.localScale * orthographicSize;
                    }
                }
                creature.GameObject.transform.localScale = new Vector3(creature.GameObject.transform.localScale.x, creature.GameObject.transform.localScale.y, 1);
            }
            else
            {
                // Without pixel resize the scale is multiplied by orthographicSize/240, so an
                // orthographicSize of 1 shrinks it to 1/240 of the creature's initial scale; z is
                // kept at 1.
                float calculated = 240.0f / orthographicSize;
                Vector3 rescale = creature.GameObject.transform.localScale / calculated;
                rescale.z = 1.0f;

                creature.GameObject.transform.localScale = rescale;
            }

            creature.GameObject.transform.localPosition = new Vector3(0, 0, -2);


            this.Creature = creature;
        }                    

        /// <summary>
        /// Reuses the existing creature: rebuilds viewList, refreshes and saves the draw data, then
        /// updates the creature's resources from it with a frame reset.
        /// </summary>
        private void UpdateDrawDummyPC()
        {
            Logic.NFeature.NProperty.Player playerProp = Logic.Static.Entity.User.Property.Player;

            this.GenerateViewList();

            NGameProcess.NStatic.NFunction.CharacterDrawData.Update(this.CharacterDrawData, playerProp, this.viewList);
            this.CharacterDrawData.Save();

            bool resetFrame = true;
            NGameProcess.NCreature.Character.UpdateCreatureResource
                (
                this.Creature,
                this.CharacterDrawData,
                resetFrame
                );
        }

        /// <summary>
        /// Keeps an item only if no part in its DicAboveParts is present in equipDataTree. If an
        /// item lists part X there and X is equipped, the item is left out of viewList.
        /// </summary>
        private void GenerateViewList()
        {
            this.viewList.Clear();

            foreach (var pair in this.equipDataTree)
            {
                Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight currItemFly = pair.Value;

                bool available = true;
                foreach (var aboveElem in currItemFly.Equip.Parts.DicAboveParts)
                {
                    if (false == this.equipDataTree.ContainsKey(aboveElem.Value.Code.Value))
                    {
                        continue;
                    }

                    available = false;
                    break;
                }

                if (false == available)
                {
                    continue;
                }

                this.viewList.Add(currItemFly);
            }
        }

        /// <summary>
        /// Builds set-item effect draw data from viewList and swaps it in. When slot 0 is filled,
        /// the new data goes to 1 and slot 0 is removed; otherwise it goes to 0 and slot 1 is
        /// removed. The new data is inserted before the old data is removed.
        /// </summary>
        private void SetEffectUpdate()
        {
            CristalShop popup = NGameObject.NObject.Static.Instance.Field.CristalShop.Control;
            Preview preview = popup.Cart.Preview;

            DrawData drawData = new DrawData();
            drawData.Index = this.SetEffectDrawManager.Search(0) != null ? 1 : 0;
            drawData.Creature = this.Creature;
            drawData.CharacterRanderQueOrder = 2;
            drawData.BackgroundSprite = preview.backgroundSprite;

            foreach (Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight viewItem in this.viewList)
            {
                // Items whose Equip is null are skipped before their set list is read.
                if (viewItem.Equip.Null == true)
                {
                    continue;
                }

                // Groups the view items by set: the first item of a set creates its
                // ViewSetItemBundle and later items join it, so SetItemsTree holds one bundle per
                // set.
                List<Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight> setItemTree = viewItem.Equip.SetItemsList;
                foreach (var setItem in setItemTree)
                {
                    bool contain = drawData.SetItemsTree.ContainsKey(setItem);
                    if (contain == true)
                    {
                        drawData.SetItemsTree[setItem].Insert(viewItem);
                    }
                    else
                    {
                        Logic.NFeature.NProperty.Suit.ViewSetItemBundle viewSetItemBundle = new Logic.NFeature.NProperty.Suit.ViewSetItemBundle();
                        viewSetItemBundle.Insert(viewItem);
                        drawData.SetItemsTree.Add(setItem, viewSetItemBundle);
                    }
                }
            }

            Logic.NPerform.NLogic.NProcess.Suit.SyncViewSetItemsTree(this.viewList, drawData.SetItemsTree);

            this.SetEffectDrawManager.Insert(drawData);
            DrawData removeTarget = this.SetEffectDrawManager.Search(drawData.Index == 0 ? 1 : 0);
            if (removeTarget != null)
            {
                this.SetEffectDrawManager.Remove(drawData.Index == 0 ? 1 : 0);
            }
        }
    }
}
