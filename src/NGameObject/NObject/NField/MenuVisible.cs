// .NET
using System.Collections.Generic;

// UnityEngine
using UnityEngine;

// Client
using ECategory = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.ECategory;
using Flyweight = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Flyweight;
using TEmigrater = Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater;

// NBase
using Asset = NBase.NObject.NFlyweight.Asset;
using NBase.NProcess;
using NPerform = NBase.NProcess.NPerform;

// NGameObject
using NGameObject.NControl.NMainInterface.NMenuGroup;
using NGameProcess.NField.NFunction.NUI;
using UIBase.NComponent;
using UIBase.NUtility;

namespace NGameObject.NObject.NField
{
    using NResource = NBase.NObject.Resource.GameObject;
    using Menu = NGameObject.NControl.NMainInterface.NMenuGroup.Menu;

    /// <summary>
    /// Keeps the menu objects grouped by table category and shows or hides each group by player
    /// level, tutorial state and the current world entry type. It also runs an unlock effect on
    /// objects whose group turns from Lock to Unlock, and removes that effect once one of the
    /// object's buttons is pressed.
    /// </summary>
    public class MenuVisible
    {
        /// <summary>
        /// Holds one ObjectGroup per category, created on that category's first Regist call.
        /// Several GameObjects can share one category and are always shown or hidden together.
        /// </summary>
        public Dictionary<ECategory, ObjectGroup> GroupTree { get; private set; }
        /// <summary>
        /// Keyed by the menu GameObject that carries an effect. An entry exists from SetEffect
        /// until ClearEffect, UpdateEffect or CheckDestroyMenuEffect unloads both of its resources
        /// and removes it.
        /// </summary>
        public Dictionary<GameObject, Effect> EffectTree { get; private set; }
        /// <summary>
        /// Scratch list for UpdateEffect. Pressed effects are collected here while EffectTree is
        /// being enumerated, because a Dictionary can't be changed during enumeration. They are
        /// unloaded and removed after the loop, and the list is cleared in the same call.
        /// </summary>
        public List<Effect> FinalEffectList { get; private set; }

        /// <summary>
        /// While true, Update returns at once, so visibility, lock status and effects all stay as
        /// they are.
        /// </summary>
        private bool isLock;
        //////////////////////////////////////////////////////////////////////////
        //Constructor
        //////////////////////////////////////////////////////////////////////////
        public MenuVisible()
        {
            GroupTree = new Dictionary<ECategory, ObjectGroup>();
            EffectTree = new Dictionary<GameObject, Effect>();
            FinalEffectList = new List<Effect>();
            isLock = false;
        }

        public void SetLock(bool isLock)
        {
            this.isLock = isLock;
        }

        /// <summary>
        /// The table row is found by the enum member's name, and categories without a row are
        /// ignored. Only the first registration of a category sets its starting status. For
        /// example, with row level 10 the group starts Lock at player level 9 and Unlock at player
        /// level 10, since only a strictly higher row level locks it. Later registrations only
        /// append their object.
        /// </summary>
        public void Regist(ECategory category, GameObject gameObject)
        {
            Flyweight flyweight = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance.Container.SearchCode(category.ToString());
            if (null == flyweight)
                return;

            // parent level 
            ushort parentlevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            ObjectGroup objectGroup = null;
            // TryGetValue leaves objectGroup null when the category has no group yet, which the
            // next check relies on.
            GroupTree.TryGetValue(category, out objectGroup);
            if (null == objectGroup)
            {
                objectGroup = new ObjectGroup(flyweight);
                if (flyweight.Level.Value > parentlevel)
                {
                    objectGroup.Status = ObjectGroup.EStatus.Lock;
                }
                else
                {
                    objectGroup.Status = ObjectGroup.EStatus.Unlock;
                }

                GroupTree.Add(category, objectGroup);
            }

            // Objects added after the group exists take on its current status and are switched by
            // the next Update.
            objectGroup.ObjectList.Add(gameObject);
        }

        /// <summary>
        /// Advances the running effects first, then decides the visibility of each group in turn.
        /// Any change to an object's active state or to a group's lock status sets
        /// isExecuteMenuSort, so MainInterface.SortMenu runs at most once per call, after all
        /// groups are settled.
        /// </summary>
        public void Update()
        {
            if (isLock)
                return;
            ushort parentLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;

            // The world entry type picks which per-entry-type flag of the row is checked in the
            // switch below.
            TEmigrater.EType emigrateType = Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.eType;

            // Field
            Field field = Static.Instance.Field;

            // Runs before any status change in this pass, so an effect created by SetEffect below
            // is first advanced on the next call.
            UpdateEffect();

            bool isExecuteMenuSort = false;

            foreach (KeyValuePair<ECategory, ObjectGroup> keyValuePair in GroupTree)
            {
                ObjectGroup objectGroup = keyValuePair.Value;
                Flyweight flyweight = objectGroup.Flyweight;

                // A group whose row level is above the player level is always hidden. If it was
                // Unlock it goes back to Lock, and its effects are unloaded.
                if (flyweight.Level.Value > parentLevel)
                {
                    // lock -> inActive 
                    if (objectGroup.Status == ObjectGroup.EStatus.Unlock)
                    {
                        objectGroup.Status = ObjectGroup.EStatus.Lock;
                        ClearEffect(objectGroup);
                        isExecuteMenuSort = true;
                    }

                    objectGroup.SetActive(false, ref isExecuteMenuSort);
                }
                else
                {
                    // Until the tutorial finishes, only rows flagged PrologueTutorial can be
                    // shown. The others are hidden without any change to their lock status.
                    if (!field.TutorialManager.IsFinish && !flyweight.PrologueTutorial.Value)
                    {
                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                    }
                    else
                    {
                        // *** 주요 처리 흐름 ***
                        // 진입 타입에 따라 메뉴 버튼의 표시가 달라진다.
                        // 
                        switch (emigrateType)
                        {
                            // Each case hides the group and uses continue to skip the show and
                            // unlock steps when the row's flag for the current entry type is
                            // false. Entry types without a case always go on to be shown.
                            case TEmigrater.EType.MultiField:
                                {
                                    if (false == flyweight.MultiField.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.WaitRoom:
                                {
                                    if (false == flyweight.WaitRoom.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.EliteDungeon:
                                {
                                    if (false == flyweight.EliteDungeon.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.ExpeditionDungeon:
                                {
                                    if (false == flyweight.ExpeditionDungeon.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.GuildAgit:
                                {
                                    if (false == flyweight.GuildAgit.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.MiniDungeon:
                                {
                                    if (false == flyweight.MiniDungeon.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.PartyDungeon:
                                {
                                    if (false == flyweight.PartyDungeon.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.QuestField:
                                {
                                    if (false == flyweight.QuestField.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.SingleDungeon:
                                {
                                    if (false == flyweight.SingleDungeon.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.ThemaWaitRoom:
                                {
                                    if (false == flyweight.ThemaWaitRoom.Value)
                                    {
                                        objectGroup.SetActive(false, ref isExecuteMenuSort);
                                        continue;
                                    }
                                }
                                break;
                            case TEmigrater.EType.ThemaDungeon:
                                {
                                    // For ThemaDungeon the MulungDojo flag is checked. Even when
                                    // it is false, the group is hidden only if the user's current
                                    // thema dungeon row exists and has a MulungDojo row; otherwise
                                    // it is shown.
                                    if (false == flyweight.MulungDojo.Value)
                                    {
                                        Logic.NFeature.NProperty.ThemaDungeon themaDungeon = Logic.Static.Entity.User.ThemaDungeon;
                                        if (null != themaDungeon.Flyweight
                                            && null != themaDungeon.Flyweight.MulungDojo.Flyweight)
                                        {
                                            objectGroup.SetActive(false, ref isExecuteMenuSort);
                                            continue;
                                        }
                                    }
                                }
                                break;
                        }


                        // Reached when the level, the tutorial and the entry type all allow the
                        // group.
                        objectGroup.SetActive(true, ref isExecuteMenuSort);

                        // A group created as Lock in Regist, or re-locked above, unlocks here once
                        // it is visible and the player's level is high enough.
                        if (ObjectGroup.EStatus.Lock == objectGroup.Status)
                        {
                            objectGroup.Status = ObjectGroup.EStatus.Unlock;

                            // Rows at level 1 or below never get the effect, even with
                            // ShowUnlockEffect set. A level 5 row with ShowUnlockEffect gets one
                            // on the pass where the player reaches level 5.
                            if (1 < flyweight.Level.Value
                                && flyweight.ShowUnlockEffect.Value)
                            {
                                SetEffect(objectGroup);
                            }

                            // A change in lock status forces a re-sort even when no effect is
                            // started.
                            isExecuteMenuSort = true;
                        }
                    }
                }
            } // foreach

            // 메뉴 버튼 정렬
            if (isExecuteMenuSort)
                MainInterface.SortMenu();
        }

        private bool IsHorizonGroup(GameObject gameObject)
        {
            Field field = Static.Instance.Field;
            // Linear scan of the horizon group's menus, comparing GameObject references.
            foreach (Menu menu in field.MainInterface.Control.MenuContainer.MenuGroup.HorizonGroup.MenuList)
            {
                if (menu.gameObject == gameObject)
                    return true;
            }

            return false;
        }

        private bool IsDisableGroup(GameObject gameObject)
        {
            Field field = Static.Instance.Field;
            // Same scan as IsHorizonGroup, over the disable group's menus.
            foreach (Menu menu in field.MainInterface.Control.MenuContainer.MenuGroup.DisableGroup.MenuList)
            {
                if (menu.gameObject == gameObject)
                    return true;
            }

            return false;
        }

        //////////////////////////////////////////////////////////////////////////
        //Effect
        //////////////////////////////////////////////////////////////////////////

        private void SetEffect(ObjectGroup objectGroup)
        {
            // The row's system message, when set, is announced once per unlock, before the effects
            // are built for each object in the group.
            if (false == string.IsNullOrEmpty(objectGroup.Flyweight.SystemMessage.Value))
            {
                SystemMessage.Notify(objectGroup.Flyweight.SystemMessage.Value);
            }

            // Both asset handles are fetched once per call and shared by every object of the
            // group.
            Asset unlockEffectAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(
                "Fx/Static/UI/ContentsOpen/ContentsOpen", false);
            Asset loopEffectAsset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(
                "Fx/Static/UI/ContentsOpen/ContentsOpenLoop", false);

            // For each object, the anchor is the visible UISprite or UILabel widget with the
            // greatest depth. Objects without such a widget get no effect and no EffectTree entry.
            foreach (GameObject gameObject in objectGroup.ObjectList)
            {
                UIWidget selectedWidget = null;
                UIWidget[] widgetList = gameObject.GetComponentsInChildren<UIWidget>();
                if (null != widgetList
                    && 0 < widgetList.Length)
                {
                    foreach (UIWidget widget in widgetList)
                    {
                        // dehidding
                        if (false == widget.gameObject.activeInHierarchy)
                            continue;
                        if (false == widget.isVisible)
                            continue;
                        if (null == widget.GetComponent<UISprite>()
                            && null == widget.GetComponent<UILabel>())
                            continue;
                        if (null == selectedWidget)
                        {
                            selectedWidget = widget;
                        }
                        else
                        {
                            // The test is strictly less-than, so on equal depth the widget found
                            // first stays selected.
                            if (selectedWidget.depth < widget.depth)
                            {
                                selectedWidget = widget;
                            }
                        }
                    }
                }

                if (null == selectedWidget)
                    continue;

                Field field = Static.Instance.Field;
                Effect effect = new Effect();
                effect.GameObject = gameObject;
                effect.ParentWidget = selectedWidget;

                // The object's own button is added, then every button that GetComponentsInChildren
                // returns. UpdateEffect only asks whether any entry in the list is pressed.
                CUIButton button = gameObject.GetComponent<CUIButton>();
                if (null != button)
                {
                    effect.ButtonList.Add(button);
                }

                CUIButton[] buttonList = gameObject.GetComponentsInChildren<CUIButton>();
                if (null != buttonList
                    && 0 < buttonList.Length)
                {
                    foreach (CUIButton childButton in buttonList)
                    {
                        effect.ButtonList.Add(childButton);
                    }
                }

                // Both prefabs load asynchronously with the Effect as their pair object.
                // LoadSuccess uses that pair to find the effect, because the returned resource
                // handles are stored only after these calls return.
                effect.UnlockEffect = NPerform.Resource.AsyncLoadGameObject(unlockEffectAsset, effect, LoadSuccess, null, false, 200u, false);
                effect.LoopEffect = NPerform.Resource.AsyncLoadGameObject(loopEffectAsset, effect, LoadSuccess, null, false, 200u, false);

                // Attached to the menu object so the component can follow this effect's loop
                // sprite.
                EffectPending effectPending = gameObject.AddComponent<EffectPending>();
                effectPending.Effect = effect;

                EffectTree.Add(gameObject, effect);
            }
        }

        private void LoadSuccess(NResource resource)
        {
            // Serves both loads; a resource whose pair isn't an Effect is ignored.
            Effect effect = resource.Pair as Effect;
            if (null == effect)
                return;

            // When the menu object is already destroyed, Unity's null comparison is true, and the
            // loaded resource is unloaded instead of attached.
            if (null == effect.GameObject)
            {
                NPerform.Resource.Unload(resource);
                return;
            }

            // The effect takes the anchor widget's layer and sits at the menu object's origin at
            // unit scale.
            resource.Value.layer = effect.ParentWidget.gameObject.layer;
            resource.Value.transform.parent = effect.GameObject.transform;
            resource.Value.transform.localPosition = Vector3.zero;
            resource.Value.transform.localScale = Vector3.one;

            EzPackedSprite ezPackedSprite = resource.Value.GetComponent<EzPackedSprite>();

            RenderQueueObserver observer = ezPackedSprite.gameObject.AddComponent<RenderQueueObserver>();
            // The observer is tied to the anchor widget so the effect's render queue follows that
            // widget.
            observer.Observe(effect.ParentWidget, 10);

            // The unlock sprite is shown at 1.5 scale. It starts playing right away unless
            // DelayStart is set, in which case it stays hidden until UpdateEffect starts it.
            if (resource == effect.UnlockEffect)
            {
                effect.UnlockSprite = ezPackedSprite;

                resource.Value.transform.localScale = new Vector3(1.5f, 1.5f);
                if (effect.DelayStart)
                {
                    ezPackedSprite.Hide(true);
                }
                else
                {
                    ezPackedSprite.PlayAnim(0);
                }
            }

            // The loop sprite always starts hidden. UpdateEffect shows it once the unlock
            // animation has stopped.
            if (resource == effect.LoopEffect)
            {
                effect.LoopSprite = ezPackedSprite;
                ezPackedSprite.Hide(true);
            }
        }

        /// <summary>
        /// Unloads both resources of every object in the group that has an effect, and removes
        /// their entries. Objects without an entry are skipped.
        /// </summary>
        private void ClearEffect(ObjectGroup menuGroup)
        {
            foreach (GameObject gameObject in menuGroup.ObjectList)
            {
                Effect effect = null;
                EffectTree.TryGetValue(gameObject, out effect);
                if (null == effect)
                    continue;

                if (null != effect.UnlockEffect)
                {
                    NPerform.Resource.Unload(effect.UnlockEffect);
                }

                if (null != effect.LoopEffect)
                {
                    NPerform.Resource.Unload(effect.LoopEffect);
                }

                EffectTree.Remove(effect.GameObject);
            }

            // Removing these entries can leave no horizon-group menu with an effect, so the main
            // menu button's effect is checked too.
            CheckDestroyMenuEffect();
        }

        private void UpdateEffect()
        {
            // First pass: an effect whose menu has any pressed button is queued for removal. Every
            // other effect advances its unlock-then-loop sequence.
            foreach (KeyValuePair<GameObject, Effect> keyValuePair in EffectTree)
            {
                Effect effect = keyValuePair.Value;

                bool isPress = false;
                foreach (CUIButton button in effect.ButtonList)
                {
                    if (true == button.Pressed)
                    {
                        isPress = true;
                        break;
                    }
                }

                if (true == isPress)
                {
                    FinalEffectList.Add(effect);
                }
                else
                {
                    // unlock effect
                    if (null == effect.UnlockSprite
                        || null == effect.LoopSprite)
                        continue;

                    if (effect.DelayStart)
                    {
                        // With DelayStart, the unlock animation waits until the menu object's
                        // local scale is back to one.
                        if (effect.GameObject.transform.localScale != Vector3.one)
                            continue;

                        effect.UnlockSprite.Hide(false);
                        effect.UnlockSprite.PlayAnim(0);
                        effect.DelayStart = false;
                    }

                    // While the unlock animation plays, the loop sprite stays hidden.
                    if (true == effect.UnlockSprite.Animating)
                        continue;

                    if (false == effect.UnlockSprite.IsHidden())
                    {
                        effect.UnlockSprite.Hide(true);
                    }

                    // loop effect
                    if (effect.LoopSprite.IsHidden())
                    {
                        effect.LoopSprite.Hide(false);
                    }

                    if (false == effect.LoopSprite.Animating)
                    {
                        effect.LoopSprite.PlayAnim(0);
                    }
                }
            }

            // Second pass, run after the enumeration so that EffectTree can be changed.
            foreach (Effect effect in FinalEffectList)
            {
                if (null != effect.UnlockEffect)
                {
                    NPerform.Resource.Unload(effect.UnlockEffect);
                }

                if (null != effect.LoopEffect)
                {
                    NPerform.Resource.Unload(effect.LoopEffect);
                }

                EffectTree.Remove(effect.GameObject);
            }
            FinalEffectList.Clear();

            CheckDestroyMenuEffect();
        }

        private void CheckDestroyMenuEffect()
        {
            Field field = Static.Instance.Field;

            // While any horizon-group menu still has an effect, the main menu button's effect is
            // kept.
            foreach (Menu horizonMenu in field.MainInterface.Control.MenuContainer.MenuGroup.HorizonGroup.MenuList)
            {
                if (EffectTree.ContainsKey(horizonMenu.gameObject))
                    return;
            }

            // Otherwise the effect on the main menu button, if there is one, is unloaded and its
            // entry removed.
            GameObject mainMenuButton = field.MainInterface.Control.MenuContainer.MenuButton.Basic;
            Effect effect = null;
            EffectTree.TryGetValue(mainMenuButton, out effect);
            if (null == effect)
                return;

            if (null != effect.UnlockEffect)
            {
                NPerform.Resource.Unload(effect.UnlockEffect);
            }

            if (null != effect.LoopEffect)
            {
                NPerform.Resource.Unload(effect.LoopEffect);
            }

            EffectTree.Remove(effect.GameObject);
        }

        /// <summary>
        /// Per-object effect state. The two resources are the load handles set by SetEffect. The
        /// sprites stay null until LoadSuccess fills them.
        /// </summary>
        public class Effect
        {
            public GameObject GameObject { get; set; }
            public UIWidget ParentWidget { get; set; }

            public NResource UnlockEffect { get; set; }
            public NResource LoopEffect { get; set; }

            public EzPackedSprite UnlockSprite { get; set; }
            public EzPackedSprite LoopSprite { get; set; }
            /// <summary>
            /// Filled by SetEffect with the menu object's own button and its child buttons. A press
            /// on any of them ends the effect.
            /// </summary>
            public List<CUIButton> ButtonList { get; private set; }
            /// <summary>
            /// When true, LoadSuccess hides the unlock sprite and UpdateEffect starts it only once
            /// the menu object's local scale equals one.
            /// </summary>
            public bool DelayStart;

            public Effect()
            {
                ButtonList = new List<CUIButton>();
            }
        }

        /// <summary>
        /// Added to each menu object that gets an effect and linked to that effect.
        /// </summary>
        public class EffectPending : MonoBehaviour
        {
            public Effect Effect { get; set; }

            public void LateUpdate()
            {
                // The component stays only while its Effect's loop sprite is loaded and not
                // animating. With no Effect, with no loop sprite yet, or with the loop playing, it
                // removes itself in that LateUpdate.
                if (null != Effect
                    && null != Effect.LoopSprite
                    && false == Effect.LoopSprite.Animating)
                    return;

                Destroy(this);
            }
        }

        //////////////////////////////////////////////////////////////////////////
        //Classification
        //////////////////////////////////////////////////////////////////////////
        public class ObjectGroup
        {
            /// <summary>
            /// Lock hides the group whatever else allows it. Only Update's unlock step moves a
            /// group from Lock to Unlock.
            /// </summary>
            public enum EStatus
            {
                Lock = 0,
                Unlock = 1,         // unlock 
            }

            public EStatus Status { get; set; }
            public Flyweight Flyweight { get; private set; }
            public List<GameObject> ObjectList { get; private set; }

            public ObjectGroup(Flyweight flyweight)
            {
                Flyweight = flyweight;
                ObjectList = new List<GameObject>();
            }

            /// <summary>
            /// Switches each object toward active and sets menuSort only for objects whose state
            /// actually changes. As soon as one object's parent is inactive in the hierarchy, the
            /// method returns and the objects after it are left untouched.
            /// </summary>
            public void SetActive(bool active, ref bool menuSort)
            {
                foreach (GameObject gameObject in ObjectList)
                {
                    if (false == gameObject.transform.parent.gameObject.activeInHierarchy)
                        return;

                    // Comparing activeInHierarchy is enough here, because the parent is known to
                    // be active at this point.
                    if (gameObject.activeInHierarchy == active)
                        continue;

                    menuSort = true;
                    gameObject.SetActive(active);
                }
            }
        }
    }
}
