/*
 * Maintains the mannequin shown in the store preview. equipDataTree maps each parts code to the
 * item drawn on that part; previewTree is a separate map with the same replacement rules, and the
 * drawing path here never reads it. DrawDummyPC builds the creature from the user's current suit
 * on its first call and only refreshes its resources after that. Both paths rebuild viewList from
 * equipDataTree, feed it to CharacterDrawData, and then regroup the visible items into set-effect
 * draw data. Init returns everything to the empty state, so the next DrawDummyPC starts again from
 * the suit.
 */
using System;
using System.Collections.Generic;
using Logic.NFeature;
using Logic.NFeature.NProperty;
using Logic.NTable;
using IncompatibleParts = Logic.NTable.NFlyweight.NItem.Parts.IncompatibleParts;
using Logic.NTable.NFlyweight.NItem;
using BinaryFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;
using NGameProcess.NCreature;
using NGameProcess.NField;
using NGameProcess.NStatic.NFunction;
using NGameObject;
using NGameObject.NObject;
using NGameObject.NObject.NStatic;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NEffect.NDummySetItemData;

namespace NGameObject.NControl.NStore.NCatalog.NPreview.NViewBox
{
    using Suit = Logic.NFeature.NProperty.Suit;
    public class Character
    {
        /// <summary>
        /// The three collections are created once here and only cleared afterwards, so these fields
        /// are never null.
        /// </summary>
        public Character() {
            equipDataTree = new System.Collections.Generic.Dictionary<string, BinaryFlyweight>();
            previewTree = new System.Collections.Generic.Dictionary<string, BinaryFlyweight>();
            viewList = new System.Collections.Generic.List<BinaryFlyweight>();
        }
        /// <summary>
        /// Null until the first DrawDummyPC, which uses that null to choose between building and
        /// updating; Init destroys its GameObject and nulls it again.
        /// </summary>
        public Creature Creature;        
        /// <summary>
        /// Must be set before the first DrawDummyPC, which attaches the creature under this
        /// sprite's GameObject and passes the sprite on to the creature component.
        /// </summary>
        public UISprite AttachPoint { get; set; }
        /// <summary>
        /// Reused across redraws: CreateDummyPC clears its PrevData before saving, while
        /// UpdateDrawDummyPC saves on top of the previous state.
        /// </summary>
        private NObject.NStatic.CharacterDrawData CharacterDrawData = new NObject.NStatic.CharacterDrawData();        
        /// <summary>
        /// One entry per parts code, so there is at most one item per part; Insert keeps parts that
        /// the inserted item lists as incompatible out of it.
        /// </summary>
        private Dictionary<string, BinaryFlyweight> equipDataTree;
        private Dictionary<string, BinaryFlyweight> previewTree;
        /// <summary>
        /// Rebuilt by GenerateViewList on every draw; it holds the subset of equipDataTree that is
        /// not covered by an occupied part above it.
        /// </summary>
        private List<BinaryFlyweight> viewList;
        
        /// <summary>
        /// Clearing SetEffectDrawManager here matters because SetEffectUpdate picks its slot from
        /// what the manager already holds.
        /// </summary>
        public void Init() {
            equipDataTree.Clear();
            previewTree.Clear();
            viewList.Clear();
            SetEffectDrawManager.Clear();
            if (Creature != null) {
                UnityEngine.Object.Destroy(Creature.GameObject);
                Creature = null;
            }            
        }                
        /// <summary>
        /// True when the item's own part is occupied, or when any part it lists as incompatible is
        /// occupied. Only the item's own incompatibility list is checked, so an entry that names
        /// this item as incompatible is not found here; CreateDummyPC adds
        /// IsIncompatibleWithEquipData for that. An item with no incompatible parts reduces to a
        /// single key lookup.
        /// </summary>
        public bool IsExistParts(BinaryFlyweight ItemFlyweight) {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFly = ItemFlyweight.Equip.Parts;
            bool isExist = equipDataTree.ContainsKey(partsFly.Code.Value);
            if (isExist == true) {
                return isExist;
            }
            foreach (IncompatibleParts incompatibleParts in partsFly.IncompatiblePartsElements) {
                isExist = equipDataTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true) {
                    return isExist;
                }
            }
            return isExist;
        }        
        
        /// <summary>
        /// Same test as IsExistParts, but run against previewTree.
        /// </summary>
        public bool IsPreviewTreeExistParts(BinaryFlyweight ItemFlyweight) {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFly = ItemFlyweight.Equip.Parts;
            bool isExist = previewTree.ContainsKey(partsFly.Code.Value);
            if (isExist == true) {
                return isExist;
            }
            foreach (IncompatibleParts incompatibleParts in partsFly.IncompatiblePartsElements) {
                isExist = previewTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true) {
                    return isExist;
                }
            }
            return isExist;
        }
        /// <summary>
        /// On a match, equipItemIndex is the Index of the item occupying the matched part, whether
        /// that is the item's own part or an incompatible one. It stays 0 when nothing matches, so
        /// only the return value tells a miss apart from a real index 0.
        /// </summary>
        public bool IsPreviewTreeExistParts(BinaryFlyweight ItemFlyweight, out int equipItemIndex) {
            equipItemIndex = 0;
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFly = ItemFlyweight.Equip.Parts;
            bool isExist = previewTree.ContainsKey(partsFly.Code.Value);
            if(isExist == true) {
                equipItemIndex = previewTree[partsFly.Code.Value].Index;
                return isExist;
            }
            foreach (IncompatibleParts incompatibleParts in partsFly.IncompatiblePartsElements) {
                isExist = previewTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true) {
                    equipItemIndex = previewTree[incompatibleParts.CodeRef.Flyweight.Code.Value].Index;
                    return isExist;
                }
            }
            return isExist;
        }        
        /// <summary>
        /// Replaces whatever sits on the same part and evicts every entry on a part the new item
        /// lists as incompatible, then adds the item. Removing its own code first is what keeps Add
        /// from throwing on a duplicate key. Example: inserting an item on part A that lists B as
        /// incompatible, with both A and B occupied, leaves only the new item, on A.
        /// </summary>
        public void Insert(BinaryFlyweight ItemFlyweight) {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFly = ItemFlyweight.Equip.Parts;
            bool isExist = equipDataTree.ContainsKey(partsFly.Code.Value);
            if (isExist == true) {
                equipDataTree.Remove(ItemFlyweight.Equip.Parts.Code.Value);
            }
            foreach (IncompatibleParts incompatibleParts in partsFly.IncompatiblePartsElements) {
                isExist = equipDataTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true) {
                    equipDataTree.Remove(incompatibleParts.CodeRef.Flyweight.Code.Value);
                }
            }
            equipDataTree.Add(partsFly.Code.Value, ItemFlyweight);
        }
        /// <summary>
        /// Keyed by parts code only, so this removes whichever item occupies that part, even a
        /// different item from the one passed. A free part is a no-op.
        /// </summary>
        public void Remove(BinaryFlyweight ItemFlyweight) {
            equipDataTree.Remove(ItemFlyweight.Equip.Parts.Code.Value);            
        }        
        /// <summary>
        /// Same replacement rules as Insert, applied to previewTree.
        /// </summary>
        public void InsertPreviewTree(BinaryFlyweight ItemFlyweight) {
            Logic.NTable.NFlyweight.NItem.Parts.Flyweight partsFly = ItemFlyweight.Equip.Parts;
            bool isExist = previewTree.ContainsKey(partsFly.Code.Value);
            if (isExist == true) {
                previewTree.Remove(ItemFlyweight.Equip.Parts.Code.Value);
            }
            foreach (IncompatibleParts incompatibleParts in partsFly.IncompatiblePartsElements) {
                isExist = previewTree.ContainsKey(incompatibleParts.CodeRef.Flyweight.Code.Value);
                if (isExist == true) {
                    previewTree.Remove(incompatibleParts.CodeRef.Flyweight.Code.Value);
                }
            }
            previewTree.Add(partsFly.Code.Value, ItemFlyweight);
        }        
        public void RemovePreviewTree(BinaryFlyweight ItemFlyweight) {
            previewTree.Remove(ItemFlyweight.Equip.Parts.Code.Value);
        }        
        public void RemoveAllPreviewTree() {
            previewTree.Clear();
        }
        
        /// <summary>
        /// Builds the creature on first use and refreshes it afterwards; either way the set effects
        /// are then rebuilt from the new viewList against the given background sprite.
        /// </summary>
        public void DrawDummyPC(UISprite backgroundSprite) {
            if (Creature == null) {
                CreateDummyPC();
            } else {
                UpdateDrawDummyPC();
            }
            SetEffectUpdate(backgroundSprite);
        }
            
        private void CreateDummyPC() {            
            // Items put into equipDataTree through Insert before the creature exists take
            // precedence over the suit, because suit items that clash with them are skipped below.
            Suit suit = Logic.Static.Entity.User.Property.Suit;            
            foreach (KeyValuePair<ulong, Suit.Slot> pair in suit.SlotTree) {
                // Hidden parts never enter the tree.
                if (!pair.Value.Item.Base.Flyweight.Equip.Parts.Visible.Value) {
                    continue;
                }
                // A slot is skipped when its part or one of its incompatible parts is taken, or
                // when an item already in the tree lists it as incompatible. Among conflicting
                // suit slots, the one enumerated first in SlotTree wins, and the Add below never
                // meets a duplicate key.
                if (IsExistParts(pair.Value.Item.Base.Flyweight) || IsIncompatibleWithEquipData(pair.Value.Item.Base.Flyweight.Equip.Parts.Code.Value)) {
                    continue;
                }
                equipDataTree.Add(pair.Value.Item.Base.Flyweight.Equip.Parts.Code.Value, pair.Value.Item.Base.Flyweight);
            }                        
                        
            GenerateViewList();
            Player player = Logic.Static.Entity.User.Property.Player;
            NGameProcess.NStatic.NFunction.CharacterDrawData.Update(CharacterDrawData, player, viewList);            
            // Clearing PrevData before Save makes this first save start with no previous state.
            CharacterDrawData.PrevData = null;            
            CharacterDrawData.Save();
            int dummyLayer = UnityEngine.LayerMask.NameToLayer("UIMain");
            Creature creature = NGameProcess.NCreature.Character.AddUICreatureComponent(AttachPoint.gameObject, false, dummyLayer, AttachPoint, CharacterDrawData, true);
            
            float mainCameraSize = UIBase.UIMain.Instance.CameraManager.MainCamera.orthographicSize;
            // In pixel-resize mode the scale starts at (2, 2, 1) and is adjusted only when UiRatio
            // is within 0.15 of a whole number; otherwise it stays at 2.
            if(UIBase.UIMain.Instance.CameraManager.UiPixelResizeCtrl == true) {
                // imageSize is UiRatio truncated, then rounded up when the fraction is 0.85 or
                // more. Example: UiRatio 2.9 gives 2 + 1 = 3, and 2.1 gives 2. UiRatio 2.5 also
                // gives 2, but it then fails the 0.15/0.85 test and leaves the scale unadjusted.
                float imageSize = (float)((int)(UIBase.UIMain.Instance.CameraManager.UiRatio / 1.0f));
                float imageDecimal = UIBase.UIMain.Instance.CameraManager.UiRatio % 1.0f;           
                if(imageDecimal >= 0.85) {
                    imageSize += 1;
                }
                creature.GameObject.transform.localScale = new UnityEngine.Vector3(2.0f, 2.0f, 1.0f);
                // A negative camera size multiplies the scale by imageSize, and any other size
                // divides by it; both then multiply by the camera size. Example: camera size 4
                // with imageSize 3 gives 2 / 3 * 4 ≈ 2.67 on x and y.
                if(mainCameraSize < 0) {
                    if(imageDecimal <= 0.15 || imageDecimal >= 0.85) {
                        creature.GameObject.transform.localScale *= imageSize;
                        creature.GameObject.transform.localScale *= mainCameraSize;
                    }
                } else {
                    if(imageDecimal <= 0.15 || imageDecimal >= 0.85) {
                        creature.GameObject.transform.localScale /= imageSize;
                        creature.GameObject.transform.localScale *= mainCameraSize;
                    }
                }
                // The multiplications above also scaled z, so z is forced back to 1.
                creature.GameObject.transform.localScale = new UnityEngine.Vector3(creature.GameObject.transform.localScale.x, creature.GameObject.transform.localScale.y, 1.0f);
            } else {
                float defaultCameraSize = 240.0f;
                // Dividing by 240 / cameraSize is the same as multiplying by cameraSize / 240. A
                // camera size of 480 doubles the creature's scale, 120 halves it, and z is then
                // set to 1.
                float calcCameraSize = defaultCameraSize / mainCameraSize;
                float portraitScale = 1.0f;            
                
                UnityEngine.Vector3 localScaleVector = creature.GameObject.transform.localScale;
                localScaleVector = localScaleVector / calcCameraSize;
                localScaleVector.z = portraitScale;
                
                creature.GameObject.transform.localScale = localScaleVector;
            }
                        
            creature.GameObject.transform.localPosition = new UnityEngine.Vector3(0, 0, -2);
            // Assigned last, so Creature stays null until the creature is fully set up.
            Creature = creature;
        }
                                
        /// <summary>
        /// The reverse of IsExistParts: true when any item already in equipDataTree lists partsCode
        /// among its incompatible parts.
        /// </summary>
        private bool IsIncompatibleWithEquipData(string partsCode) {
            foreach (BinaryFlyweight equipFly in equipDataTree.Values) {
                foreach (IncompatibleParts incompatibleParts in equipFly.Equip.Parts.IncompatiblePartsElements) {
                    if (incompatibleParts.CodeRef.Flyweight.Code.Value == partsCode) {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Unlike CreateDummyPC, this does not read the suit. The creature shows exactly what
        /// equipDataTree holds now, including Insert and Remove calls made since it was created.
        /// </summary>
        private void UpdateDrawDummyPC() {
            Player player = Logic.Static.Entity.User.Property.Player;
            GenerateViewList();
            NGameProcess.NStatic.NFunction.CharacterDrawData.Update(CharacterDrawData, player, viewList);            
            CharacterDrawData.Save();
            NGameProcess.NCreature.Character.UpdateCreatureResource(Creature, CharacterDrawData, true);
        }
        
        /// <summary>
        /// An item is kept only if none of the parts in its DicAboveParts is occupied in
        /// equipDataTree. Example: if item A's DicAboveParts names part X and something is equipped
        /// on X, A is left out of viewList; with X free, A is drawn. The order of viewList follows
        /// the enumeration order of equipDataTree.
        /// </summary>
        private void GenerateViewList() {            
            viewList.Clear();
            foreach(KeyValuePair<string, BinaryFlyweight> pair in equipDataTree) {
                BinaryFlyweight viewItemFlyweight = pair.Value;                
                bool insert = true;
                foreach(KeyValuePair<string, Logic.NTable.NFlyweight.NItem.Parts.Flyweight> viewPair in viewItemFlyweight.Equip.Parts.DicAboveParts) {                    
                    bool isExack = equipDataTree.ContainsKey(viewPair.Value.Code.Value);
                    if(isExack == false) {                        
                        continue;
                    }
                    insert = false;
                    break;
                }
                if(insert == false) {
                    continue;
                }
                viewList.Add(viewItemFlyweight);            
            }            
        }
        
        /// <summary>
        /// Builds one bundle per set from the visible items, so set effects reflect only what
        /// viewList holds; items whose Equip is Null are skipped.
        /// </summary>
        private void SetEffectUpdate(UISprite backgroundSprite) {
            DrawData drawData = new DrawData();            
            // This class uses slots 0 and 1 of the manager: the new data takes slot 1 when slot 0
            // is occupied, otherwise slot 0. Example: the first call uses 0; the second uses 1 and
            // removes 0; the third finds 0 empty, uses 0 and removes 1.
            drawData.Index = (SetEffectDrawManager.Search(0) != null)? 1 : 0;                        
            drawData.Creature = Creature;
            drawData.CharacterRanderQueOrder = 2;
            drawData.BackgroundSprite = backgroundSprite;
            
            foreach(BinaryFlyweight viewItemFlyweight in viewList) {                
                if(viewItemFlyweight.Equip.Null == true) {
                    continue;
                }
                List<Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight> setItemList = viewItemFlyweight.Equip.SetItemsList;
                foreach(Logic.NTable.NFlyweight.NItem.SetItems.BinaryFlyweight setItemFlyweight in setItemList) {
                    bool isExist = drawData.SetItemsTree.ContainsKey(setItemFlyweight);
                    if(isExist == true) {
                        drawData.SetItemsTree[setItemFlyweight].Insert(viewItemFlyweight);
                    } else {
                        Suit.ViewSetItemBundle viewSetItemBundle = new Suit.ViewSetItemBundle();
                        viewSetItemBundle.Insert(viewItemFlyweight);
                        drawData.SetItemsTree.Add(setItemFlyweight, viewSetItemBundle);
                    }                    
                }                    
            }            
            Logic.NPerform.NLogic.NProcess.Suit.SyncViewSetItemsTree(viewList, drawData.SetItemsTree);
                    
            // The new data is inserted before the other slot is removed, so the manager is never
            // left empty between the two calls.
            SetEffectDrawManager.Insert(drawData);
            DrawData prevDrawData = SetEffectDrawManager.Search((drawData.Index == 0)? 1 : 0);
            if(prevDrawData != null) {
                SetEffectDrawManager.Remove((drawData.Index == 0)? 1 : 0);
            }            
        }                
        
        /// <summary>
        /// One manager per Character instance; SetEffectUpdate alternates its slots and Init clears
        /// it.
        /// </summary>
        private DrawManager SetEffectDrawManager = new DrawManager(ControlType.CristalShop);        
    }
}
