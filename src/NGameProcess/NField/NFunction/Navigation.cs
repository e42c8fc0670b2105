/*
 * Plans and starts automatic travel toward quest targets and duty destinations. SearchTarget turns
 * a task into a destination world, an optional target dummy and a warp path. OpenQuest builds on
 * it: it either handles the case where the destination is the current world or passes the result
 * to StartQuest, which starts field.Navigation, plays the quest navigation effect, adjusts riding
 * and sends CQ_NavigateWorldGroup. The duty entry points compute a world path themselves and
 * either start navigation at once or, when a vehicle is equipped, open a confirmation popup. That
 * popup is held in field.NavigationPopup, whose context carries the destination, path, dummy and
 * task from OpenPopup to LoadComplete and ConfirmPopup; ClosePopup unloads it and clears the
 * field.
 */
namespace NGameProcess.NField.NFunction
{
    using System.Collections.Generic;
    using System.Linq;

    using NGameObject.NControl;
    using NGameObject.NObject;
    using NGameObject.NObject.NField;
    using NGameObject.NObject.NField.NControl;
    using NGameObject.NResource;
    using NGameProcess.NField.NFunction.NStrategy.NDummyType;
    using NGameProcess.NField.NFunction.NStrategy.NQuest.NActive;
    using NGameProcess.NField.NFunction.NUI;
    using Logic;
    using Logic.NFeature;
    using Logic.NTable.NFlyweight.NDummy;
    using Logic.NTable.NFlyweight.NQuest;
    using Logic.NTable.NFlyweight.NWorld;
    using Logic.NPerform.NGame.NSkill;
    using Logic.NPerform.NGame.NWorld;
    using UIBase;

    public static class Navigation
    {
        /// <summary>
        /// Returns true when a route to the task's target was found. It fills toWorld, targetDummy
        /// and path as it goes. path is a fresh empty list on every call, so a same-world result
        /// always leaves it empty, and only WorldGroup.SearchPath or SearchDummy add warps to it.
        /// Every world search here passes the same argument 100.
        /// </summary>
        public static bool SearchTarget ( Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task, out Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld, out Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy, out List<Warp.Flyweight> path )
        {
            toWorld = null;
            targetDummy = null;
            path = new List<Warp.Flyweight>();

            // The player's current world is the start of every search below and is compared by
            // reference with each candidate destination.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight curWorld = Logic.Static.Entity.User.Property.World.Flyweight;

            // A null result sends the task down the branch below that uses no dummy, where the
            // destination comes only from the task's condition world.
            targetDummy = Quest.SearchTarget( task );

            // 對象類型的任務
            if (targetDummy == null)
            {
                // The task's Active.Type is cast with "as", so the code below relies on it
                // implementing IStrategy; CanSelf decides whether such a task gets a destination
                // at all.
                NStrategy.NQuest.NActive.IStrategy iStrategy = task.Active.Type as NStrategy.NQuest.NActive.IStrategy;
                // When CanSelf refuses, false is returned with toWorld still null and path empty,
                // which OpenQuest reports as a failed search.
                if (iStrategy.CanSelf( task ))
                {
                    // A condition world, when set, is the destination; otherwise the player's
                    // current world is used, so a task with no condition world always takes the
                    // same-world branch below.
                    if (task.Condition.World != null)
                    {
                        toWorld = task.Condition.World;
                    }
                    else
                    {
                        toWorld = curWorld;
                    }
                    if (curWorld == toWorld)
                    {
                        // In the same world no warp is needed, so the result depends only on
                        // whether navigation is allowed between the two worlds.
                        return WorldGroup.CanUseNavigation( curWorld, toWorld );
                    }
                    return WorldGroup.SearchPath( curWorld, toWorld, path, 100 );
                }
                return false;
            }

            // 不是在追蹤中的接受任務，透過大地圖導航抵達目的地
            Logic.NFeature.NProperty.Quest.Task questTask = null;
            // The task's quest is looked up in the player's task tree by QuestIndex. When it is
            // absent, questTask stays null and the task's per-world navigation table is skipped.
            Logic.Static.Entity.User.Property.Quest.TaskTree.TryGetValue( task.QuestIndex, out questTask );
            if (questTask == null || Quest.CheckPassive( questTask ))
            {
                // SearchDummy picks the world that holds the dummy itself and writes it to
                // toWorld, so the task's navigation world list plays no part on this branch.
                return WorldGroup.SearchDummy( curWorld, targetDummy, path, out toWorld, 100 );
            }

            // 在表格中指定的場景群走最短路線過去
            foreach (Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight xWorld in task.Navigation.World)
            {
                // Worlds are tried in table order and the first one whose arrangement list holds
                // the dummy wins. Example: Navigation.World = [A, B] with the dummy arranged only
                // in B gives toWorld = B and a path from the current world to B.
                foreach (Logic.NTable.NFlyweight.NDummy.Arrange.BinaryFlyweight arrange in xWorld.ArrangeList)
                {
                    if (arrange.Dummy == targetDummy)
                    {
                        toWorld = xWorld;

                        if (curWorld == toWorld)
                        {
                            return WorldGroup.CanUseNavigation( curWorld, toWorld );
                        }
                        return WorldGroup.SearchPath( curWorld, toWorld, path, 100 );
                    }
                }
            }

            // 在指定得場景群找不到路線，就以目的地場景配置為尋找的目標
            bool ret = WorldGroup.SearchDummy( curWorld, targetDummy, path, out toWorld, 100 );

            // 能夠導航過去則回傳
            if (ret == true)
            {
                // toWorld and path were already set by SearchDummy.
                return true;
            }

            // 沒有設定大地圖導航就直接返回，否則用第一個設定作為目的地
            if (task.Navigation.World.Count == 0)
            {
                // toWorld can be non-null here, because SearchDummy wrote it even though it
                // failed.
                return false;
            }

            // Safe because the list was just checked to be non-empty.
            toWorld = task.Navigation.World.First();

            if (curWorld == toWorld)
            {
                // Unlike the earlier same-world branches, this one returns true without asking
                // WorldGroup.CanUseNavigation.
                return true;
            }
            return WorldGroup.SearchPath( curWorld, toWorld, path, 100 );
        }

        /// <summary>
        /// Returns true only after StartQuest has been called. Every other outcome, such as a
        /// failed search, an opened quest dialog, a talk event, an empty same-world target or a
        /// local effect, returns false.
        /// </summary>
        public static bool OpenQuest ( Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task, out Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld, out Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy )
        {
            toWorld = null;
            targetDummy = null;

            Field field = NGameObject.NObject.Static.Instance.Field;
            Logic.NFeature.User user = Logic.Static.Entity.User;
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight curWorld = user.Property.World.Flyweight;
            NGameObject.NObject.NField.Agent pcAgent = field.PC;

            // 找不到導航目標
            List<Warp.Flyweight> path;
            // On failure the message depends on whether the current world allows navigation at
            // all, separating a blocked world from a search that found no route.
            if (!SearchTarget( task, out toWorld, out targetDummy, out path ))
            {
                if(!curWorld.CanUseNavigation)
                {
                    SystemMessage.Notify( "Quest_CanNotUseWorld" );
                }
                else
                {
                    SystemMessage.Notify( "Navigation_SearchFail" );
                }
                return false;
            }

            // 目的地與目前的地圖相同
            if (curWorld == toWorld)
            {
                // The same cast is used in SearchTarget; here it decides between opening a dialog,
                // talking, and playing a local effect.
                NStrategy.NQuest.NActive.IStrategy iStrategy = task.Active.Type as NStrategy.NQuest.NActive.IStrategy;

                // When the task may be completed by the player and QuestDialog.Open returns true,
                // the dialog takes over and no movement starts.
                if (iStrategy.CanSelf( task ) && QuestDialog.Open( user, true ))
                {
                    return false;
                }
                
                if (targetDummy == null)
                {
                    // A same-world route without a dummy has no point to walk to, because path is
                    // empty.
                    SystemMessage.Notify( "Navigation_EmptyPath" );
                    return false;
                }

                // 對話任務建立對話事件
                if (iStrategy is AutoTalk)
                {
                    // For AutoTalk tasks, a true CanTalk result means a talk event was set up
                    // instead of movement.
                    if (iStrategy.CanTalk(task, targetDummy))
                    {
                        return false;
                    }
                }

                // 不是NPC類型目標，就只在這裡播放導航效果
                if (!(targetDummy.Type is NStrategy.NDummyType.NPC))
                {
                    // The effect is started only if it is not already running, so repeated
                    // requests do not restart it. Returning false keeps a non-NPC target in the
                    // same world from starting path navigation.
                    if (!field.QuestNavigation.IsPlaying)
                    {
                        field.QuestNavigation.Play( task, false );
                    }
                    return false;
                }
            }

            // Reached when the destination is another world, or when it is the current world and
            // the target is an NPC.
            StartQuest( toWorld, path, targetDummy, task );
            return true;
        }

        /// <summary>
        /// Holds at most one popup: while field.NavigationPopup is set, further requests are
        /// ignored and the first request's context is kept.
        /// </summary>
        static void OpenPopup ( Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld, List<Warp.Flyweight> path, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task )
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.NavigationPopup != null)
            {
                return;
            }
            // The loader is given LoadComplete as its callback. The context is filled right after
            // Load returns, and LoadComplete and ConfirmPopup read it from there.
            field.NavigationPopup = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NavigationPopup>.Load( LoadComplete );
            field.NavigationPopup.context = new NGameObject.NObject.NField.NControl.NavigationPopup.Context();
            field.NavigationPopup.context.toWorld = toWorld;
            field.NavigationPopup.context.path = path;
            field.NavigationPopup.context.targetDummy = targetDummy;
            field.NavigationPopup.context.task = task;
        }

        /// <summary>
        /// Asserts that the loaded control is the one stored on the field, wires Confirm and Close
        /// handlers to the two buttons, then fills the destination, title and description texts
        /// from the context.
        /// </summary>
        static void LoadComplete ( NGameObject.NObject.NField.NControl.NavigationPopup objectControl )
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert( objectControl == field.NavigationPopup );
            field.NavigationPopup.Control.ConfirmButton.Handler = new NHandler.NControl.NNavigationPopup.Confirm();
            field.NavigationPopup.Control.CancelButton.Handler = new NHandler.NControl.NNavigationPopup.Close();
            field.NavigationPopup.Control.Enable( true );

            NGameObject.NObject.NField.NControl.NavigationPopup.Context context = field.NavigationPopup.context;

            // The destination text prefers the target dummy's name, then the destination world's
            // name, and finally the current world's name.
            string destText = "";
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight user = Logic.Static.Entity.User.Property.World.Flyweight;

            // 尋找追蹤點
            if (context.targetDummy != null)
            {
                // The dummy's pair is cast to the client-side flyweight, which holds the language
                // key used for the displayed name.
                var dummy = context.targetDummy.pair as ClientLogic.Table.NFlyweight.NDummy.Dummy.BinaryFlyweight;
                destText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( dummy.Language );
            }
            // 終點不是現在所在地
            else if (user != context.toWorld)
            {
                var world = context.toWorld.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                destText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( world.WorldName );
            }
            // 終點是現在所在地
            else
            {
                var world = user.pair as ClientLogic.Table.NFlyweight.NWorld.World.BinaryFlyweight;
                destText = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( world.WorldName );
            }

            field.NavigationPopup.Control.DestText.SetText( destText, false );

            // 由任務開始的導航
            if (context.task != null)
            {
                // Popups opened for a task use the quest title and description keys, the others
                // use the generic keys. The same title string is written to both the base and
                // shadow text.
                string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "UINavigationPopup_QuestTitle" );
                field.NavigationPopup.Control.TitleText.Base.SetText( title, false );
                field.NavigationPopup.Control.TitleText.Shadow.SetText( title, false );

                string description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "UINavigationPopup_QuestDesc" );
                field.NavigationPopup.Control.DescriptionText.SetText( description, false );
            }
            else
            {

                string title = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "UINavigationPopup_Title" );
                field.NavigationPopup.Control.TitleText.Base.SetText( title, false );
                field.NavigationPopup.Control.TitleText.Shadow.SetText( title, false );

                string description = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( "UINavigationPopup_Desc" );
                field.NavigationPopup.Control.DescriptionText.SetText( description, false );
            }
        }

        /// <summary>
        /// Lets field.LoadCompleteUI process the loaded object first, then runs the one-argument
        /// overload on the stored popup.
        /// </summary>
        static void LoadComplete ( UnityEngine.Object obj, IContext context )
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            field.LoadCompleteUI( obj, context );
            LoadComplete( field.NavigationPopup );
        }

        /// <summary>
        /// Clearing the field after unloading lets OpenPopup create a new popup next time; calling
        /// this with no popup does nothing.
        /// </summary>
        public static void ClosePopup ()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.NavigationPopup == null)
            {
                return;
            }
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NavigationPopup>.Unload( field.NavigationPopup );
            field.NavigationPopup = null;
        }

        /// <summary>
        /// Starts navigation from the stored popup context, then closes the quest menu, the duty
        /// window and the popup.
        /// </summary>
        public static void ConfirmPopup ()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (field.NavigationPopup == null)
            {
                return;
            }

            NGameObject.NObject.NField.NControl.NavigationPopup.Context context = field.NavigationPopup.context;
            NGameObject.NObject.NField.Agent pcAgent = field.PC;

            // 確認是否可以導航
            if (field.Control.IsLock( Control.ControlType.Move ) || (pcAgent.LogicAgent.Property.Control.Enable))
            {
                // Returning here leaves the popup open, since ClosePopup is only reached at the
                // end of the method.
                SystemMessage.Notify( "Quest_CanNotUseNavigation" );
                return;
            }

            // Navigation is also refused while the player's current action carries a skill extra.
            if (pcAgent.ActionNew.Stock.Extra is Logic.NFeature.NProperty.NAction.NExtra.Skill)
            {
                SystemMessage.Notify( "Quest_CanNotUseNavigation" );
                return;
            }

            Logic.NFeature.NProperty.Suit suit = pcAgent.LogicAgent.Property.Suit;
            bool isStart = false;
            if(context.task != null)
            {
                // The Navigation.Start overload is chosen by what the context holds: with a task,
                // the quest form with dummy and path, which also plays the quest effect; with only
                // a dummy, path and dummy; otherwise the path alone.
                isStart = field.Navigation.Start( context.task, context.targetDummy, context.path );

                if (isStart == true)
                {
                    field.QuestNavigation.Play( context.task, false );
                }
            }
            else if (context.targetDummy != null)
            {
                isStart = field.Navigation.Start( context.path, context.targetDummy );
            }
            else
            {
                isStart = field.Navigation.Start( context.path );
            }

            // 成功移動的話對伺服器發送操作導航封包
            if (isStart == true)
            {
                // 如果是座椅型的坐騎就要變成跑步
                if (suit.RideType == Logic.NFeature.NProperty.Suit.VehicleType.Chair)
                {
                    // A chair-type ride is left before moving.
                    QA_RideLeave.Send();
                }

                // 檢查是否有裝備座騎、是否要搭乘
                if (!(pcAgent.ActionNew.IsRide))
                {
                    // When the player is not riding, the item-set vehicle is preferred over a
                    // generally equipped vehicle, and neither is sent if both are absent.
                    if (Logic.Static.Entity.User.Property.Suit.SetItemVehicle != null)
                    {
                        QA_RideEnter.Send( Logic.NFeature.NProperty.Suit.VehicleType.ItemSet_Vehicle );
                    }
                    else if (Logic.Static.Entity.User.Property.Suit.EquipVehicle)
                    {
                        QA_RideEnter.Send( Logic.NFeature.NProperty.Suit.VehicleType.General_Vehicle );
                    }
                }

                // 要求發送封包
                if ((context.targetDummy != null) && (context.targetDummy.Type is NStrategy.NDummyType.NPC))
                {
                    // An NPC target is sent together with the path. Otherwise the packet is sent
                    // only for a non-empty path, so a same-world move to a non-NPC target sends
                    // nothing.
                    CQ_NavigateWorldGroup.Send( context.path, context.targetDummy );
                }
                else if (0 < context.path.Count)
                {
                    CQ_NavigateWorldGroup.Send( context.path, null );
                }

                // Pet state is captured after every successful start, whichever overload was used.
                var restore = new NHandler.NMonoBehaviour.Restore(false);
                restore.CapturePet();
            }

            // 關閉選單
            if (field.QuestMenu != null)
            {
                // The menus and the popup are closed whether or not navigation started.
                QuestMenu.Close();
            }
            if (field.Duty != null)
            {
                Duty.Close();
            }

            ClosePopup();
        }

        /// <summary>
        /// 開始進行任務導航
        /// </summary>
        public static bool StartQuest ( Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld, List<Warp.Flyweight> path, Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight targetDummy, Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight task )
        {
            // Steps run in a fixed order: navigation must start first, and only then are the
            // effect, quest selection, ride packets and server packet produced. A failed start
            // returns false and leaves all of them untouched.
            Logic.NFeature.NProperty.Suit suit = Logic.Static.Entity.User.Property.Suit;
            Field field = NGameObject.NObject.Static.Instance.Field;

            // 使用導航功能
            bool isStart = field.Navigation.Start( task, targetDummy, path );
            if (isStart == false)
            {
                return false;
            }

            // 開始任務的導航效果
            field.QuestNavigation.Play( task, false );

            // 取得UI圖層設定的元件
            NGameObject.NControl.NMainInterface.QuestPanel panel = field.MainInterface.Control.QuestPanel;
            // Marks the navigated task's quest as the selected one in the main interface quest
            // panel.
            panel.SelectQuest = task.Quest;

            // 如果是座椅型的坐騎就要變成跑步
            if (suit.RideType == Logic.NFeature.NProperty.Suit.VehicleType.Chair)
            {
                // The same ride handling as in ConfirmPopup: leave a chair ride, then mount the
                // item-set vehicle or else the general vehicle if the player is not riding.
                QA_RideLeave.Send();
            }

            // 檢查是否有裝備座騎、是否要搭乘
            if (field.PC.ActionNew.IsRide == false)
            {
                if (Logic.Static.Entity.User.Property.Suit.SetItemVehicle != null)
                {
                    QA_RideEnter.Send( Logic.NFeature.NProperty.Suit.VehicleType.ItemSet_Vehicle );
                }
                else if (Logic.Static.Entity.User.Property.Suit.EquipVehicle)
                {
                    QA_RideEnter.Send( Logic.NFeature.NProperty.Suit.VehicleType.General_Vehicle );
                }
            }

            // 目標是否為NPC
            if ((targetDummy != null) && !(targetDummy.Type is NStrategy.NDummyType.NPC))
            {
                // Non-NPC targets are cleared so the server packet carries only the path. Unlike
                // ConfirmPopup, the packet is sent even when the path is empty.
                targetDummy = null;
            }

            CQ_NavigateWorldGroup.Send( path, targetDummy );

            var restore = new NHandler.NMonoBehaviour.Restore(false);
            // Returns true only on this path, after navigation started and the packet was sent.
            restore.CapturePet();
            return true;
        }

        /// <summary>
        /// Navigates to the world named by the duty list item currently held in the UI temp key. It
        /// needs a world code on the duty's passive settings, no running quest navigation, and no
        /// NavigateWorld control set on the player.
        /// </summary>
        public static void OpenInDuty ()
        {
            NGameObject.NControl.NDuty.DutyListItem listItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NDuty.DutyListItem;

            Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight = Logic.NTable.NFlyweight.NDuty.Task.Static.Instance.ParentContainer.Search( (int)listItem.DutyIndex ) as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;
            // A duty without a passive world code is ignored silently.
            if (string.IsNullOrEmpty( flyweight.Passive.World.Value ))
            {
                return;
            }

            if (NGameObject.NObject.Static.Instance.Field.QuestNavigation.IsPlaying)
            {
                // Quest navigation and duty navigation are not run together; a running quest
                // effect blocks this request.
                SystemMessage.Notify( "Navigation_CanNotUseQuestNavigation" );
                return;
            }

            // 確認是否可以導航
            if (Logic.Static.Entity.User.Property.Control.NavigateWorld)
            {
                SystemMessage.Notify( "Navigation_CanNotUseNavigateWorld" );
                return;
            }

            // 查詢是否有指定場景配置
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld = Logic.Static.Entity.User.Property.World.Flyweight;
            // The world code is resolved through the binary container, and the result is compared
            // by reference with the current world.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode( flyweight.Passive.World.Value );
            List<Warp.Flyweight> path = new List<Warp.Flyweight>();
            if (fromWorld == toWorld)
            {
                // Walking within the current world is never started here; the only choice is which
                // message explains why.
                if(!WorldGroup.CanUseNavigation( fromWorld, toWorld ))
                {
                    SystemMessage.Notify( "Navigation_CanNotUseWorld" );
                }
                else
                {
                    SystemMessage.Notify( "Navigation_EmptyPath" );
                }
                return;
            }
            else if (WorldGroup.SearchPath( fromWorld, toWorld, path, 100 ) == false)
            {
                if (!fromWorld.CanUseNavigation)
                {
                    SystemMessage.Notify( "Navigation_CanNotUseWorld" );
                }
                else
                {
                    SystemMessage.Notify( "Navigation_SearchFail" );
                }
                return;
            }

            // 檢查是否有装备坐骑
            Logic.NFeature.User user = Logic.Static.Entity.User;
            Logic.NFeature.NProperty.Suit suit = user.Property.Suit;

            bool equipVehicle = false;

            // Every equipment slot is checked and any item whose client flyweight has a non-null
            // Vehicle sets the flag. The loop does not stop early, so one vehicle item is enough.
            foreach (var item in suit.SlotTree)
            {
                var itemBase = item.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                if (itemBase.Vehicle.Null)
                {
                    continue;
                }

                equipVehicle = true;
            }

            // 沒有装备坐骑，直接启动导航
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (!equipVehicle)
            {
                // Without a vehicle there is nothing to confirm, so the path starts at once, and
                // the duty window is closed only if the start succeeded.
                if (field.Navigation.Start( path ))
                {
                    SystemMessage.Notify( "AutoMove_StartMove" );

                    if (field.Duty != null)
                    {
                        Duty.Close();
                    }
                }
                // With a vehicle, the flow falls through to the confirmation popup, which has no
                // task and no dummy, so it shows the destination world's name and the generic
                // texts.
                return;
            }

            // 有装备坐骑的再开确认窗
            OpenPopup( toWorld, path, null, null );
        }

        /// <summary>
        /// Follows the same flow as OpenInDuty, but reads a combined duty list item and also treats
        /// an item-set vehicle as an equipped vehicle when choosing the popup.
        /// </summary>
        public static void OpenInCombinedDuty ()
        {
            NGameObject.NControl.NCombinedDuty.CombinedDutyListItem listItem = UIBase.NComponent.Static.Instance.Temp.Key as NGameObject.NControl.NCombinedDuty.CombinedDutyListItem;

            Logic.NTable.NFlyweight.NDuty.Task.Flyweight flyweight = Logic.NTable.NFlyweight.NDuty.Task.Static.Instance.ParentContainer.Search( (int)listItem.DutyIndex ) as Logic.NTable.NFlyweight.NDuty.Task.Flyweight;
            if (string.IsNullOrEmpty( flyweight.Passive.World.Value ))
            {
                return;
            }

            if (NGameObject.NObject.Static.Instance.Field.QuestNavigation.IsPlaying)
            {
                SystemMessage.Notify( "Navigation_CanNotUseQuestNavigation" );
                return;
            }

            // 確認是否可以導航
            if (Logic.Static.Entity.User.Property.Control.NavigateWorld)
            {
                SystemMessage.Notify( "Navigation_CanNotUseNavigateWorld" );
                return;
            }

            // 查詢是否有指定場景配置
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight fromWorld = Logic.Static.Entity.User.Property.World.Flyweight;
            // The destination is resolved from the duty's passive world code exactly as in
            // OpenInDuty.
            Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight toWorld = Logic.NTable.NFlyweight.NWorld.World.Static.Instance.BinaryContainer.SearchCode( flyweight.Passive.World.Value );
            List<Warp.Flyweight> path = new List<Warp.Flyweight>();
            if (fromWorld == toWorld)
            {
                if (!WorldGroup.CanUseNavigation( fromWorld, toWorld ))
                {
                    SystemMessage.Notify( "Navigation_CanNotUseWorld" );
                }
                else
                {
                    SystemMessage.Notify( "Navigation_EmptyPath" );
                }
                return;
            }
            else if (!WorldGroup.SearchPath( fromWorld, toWorld, path, 100 ))
            {
                if (!fromWorld.CanUseNavigation)
                {
                    SystemMessage.Notify( "Navigation_CanNotUseWorld" );
                }
                else
                {
                    SystemMessage.Notify( "Navigation_SearchFail" );
                }
                return;
            }

            // 檢查是否有装备坐骑
            Logic.NFeature.User user = Logic.Static.Entity.User;
            Logic.NFeature.NProperty.Suit suit = user.Property.Suit;

            bool equipVehicle = false;

            // Slot scan as in OpenInDuty: any slot item with a vehicle sets the flag.
            foreach (var item in suit.SlotTree)
            {
                var itemBase = item.Value.Item.Base.Flyweight.pair as ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight;
                if (itemBase.Vehicle.Null)
                {
                    continue;
                }
                equipVehicle = true;
            }

            // An item-set vehicle also routes the request through the confirmation popup, even
            // when no slot item carries a vehicle.
            if(!equipVehicle && (Logic.Static.Entity.User.Property.Suit.SetItemVehicle != null))
            {
                equipVehicle = true;
            }

            // 沒有装备坐骑，直接启动导航
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (!equipVehicle)
            {
                if (field.Navigation.Start( path ))
                {
                    SystemMessage.Notify( "AutoMove_StartMove" );

                    if(field.Duty != null)
                    {
                        Duty.Close();
                    }
                }

                // Returns whether or not the start succeeded; only success shows the start message
                // and closes the duty window.
                return;
            }

            // 有装备坐骑的再开確認窗
            OpenPopup( toWorld, path, null, null );
        }

    }//public static class Navigation
}//namespace NGameProcess.NField.NFunction
