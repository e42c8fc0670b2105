/*
 * Builds and removes the elite dungeon screen, and plays one-off elite effects; both holders live
 * on the shared Field object. Once the screen is loaded, its setup fills one list row per elite
 * table entry. It picks the starting row from the player's active dungeons and level, then fills
 * the detail panel, the ticket count or remaining time, and a random tip from that row.
 * EliteEffect.PlayAnim loads a holder with an effect index; its load callbacks play that
 * EffectList entry's animation and sound, or close the holder if the index is out of range. Open
 * and PlayAnim are ignored while their holder exists.
 */
using System;
using System.Collections.Generic;
using Common;
using ClientLogic.Table.NFlyweight.NMessage;
using NGameObject.NControl.NEliteDungeon;
using NGameObject.NControl.NEliteEffect;
using NGameProcess.NField.NFunction.NResource;
using NGameProcess.NField.NFunction.NResource.NUI;
using NGameProcess.NField.NHandler.NControl.NEliteDungeon;
using NHandler;
using Swift.Infra;
using Swift.Infra.NFlyweight;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NEliteDungeon
{
    public class EliteDungeon
    {
        public EliteDungeon()
        {

        }

        public static void Open()
        {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            // The call is ignored while the screen holder exists, so the list is never filled
            // twice.
            if( featureObject.EliteDungeon != null )
            {
                return;
            }

            featureObject.EliteDungeon = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteDungeon>.Load( LoadComplete );
            // Requests the Tapjoy UI placement for the elite dungeon each time the screen is
            // opened.
            Main.Instance.TapjoyListener.RequestUIPlacement( NGameObject.NTapjoy.TapjoyListener.UIPlacementType.EliteDungeon );
        }

        //------------------------------------------------------------------------------------------
        // Private Static
        //------------------------------------------------------------------------------------------
        private static void LoadComplete( NGameObject.NObject.NField.NControl.EliteDungeon objectControl){
            // Wires every button of the loaded screen to a new handler instance, then builds the
            // dungeon list and the detail panel; the asserted object must be the holder Open
            // stored.
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert( objectControl == featureObject.EliteDungeon );

            featureObject.EliteDungeon.Control.BtnClose.Handler = new Close();
            featureObject.EliteDungeon.Control.BtnBooty.Handler = new BtnBooty();
            featureObject.EliteDungeon.Control.BtnCreate.Handler = new BtnCreate();
            featureObject.EliteDungeon.Control.BtnEnter.Handler = new BtnEnter();
            featureObject.EliteDungeon.Control.BtnLeftMove.Handler = new BtnLeftMove();
            featureObject.EliteDungeon.Control.BtnRightMove.Handler = new BtnRightMove();
            featureObject.EliteDungeon.Control.WarnningPopup.BtnCancel.Handler = new NGameProcess.NField.NHandler.NControl.NEliteDungeon.NWarnningPopup.BtnCancel();
            featureObject.EliteDungeon.Control.WarnningPopup.BtnConfirm.Handler = new NGameProcess.NField.NHandler.NControl.NEliteDungeon.NWarnningPopup.BtnConfirm();
			
            featureObject.EliteDungeon.Control.Enable(true);

            // 리스트 초기화
            NGameObject.NControl.EliteDungeon eliteDungeon = featureObject.EliteDungeon.Control;
            eliteDungeon.Enable(true);
            Logic.NFeature.NProperty.Elite eliteProperty = Logic.Static.Entity.User.Property.Elite;
            Dictionary<ushort ,Logic.NFeature.NProperty.Elite.EliteDungeon> eliteDungeonTree = eliteProperty.EliteDungeonTree;
            Swift.Infra.NFlyweight.Container<Logic.NTable.NFlyweight.NWorld.Elite.Flyweight> tableContainer = Logic.NTable.NFlyweight.NWorld.Elite.Static.Instance.Container;
            Logic.NFeature.NProperty.NBattler.Option option = Logic.Static.Entity.User.Property.Battler.Option;
            bool allPass = option.GetBoolean(Logic.NTable.NSubFlyweight.Option.Type.EBoolean.PassElite);
            int userLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            string enableDescLanguageCode = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EliteDungeon_LevelDesc");
            // count is the row position. It becomes each row's ListIndex and is later passed to
            // Search. initializeListIndex starts at 0, so with no selectable dungeon the first row
            // is shown.
            ushort count = 0;
            bool findEntity = false;
            bool isFindInitializePos = false;
            ushort initializeListIndex = 0;
            foreach( AFlyweight entry in tableContainer)
            {
                Logic.NTable.NFlyweight.NWorld.Elite.Flyweight dungeon = entry as Logic.NTable.NFlyweight.NWorld.Elite.Flyweight;
                // Each table entry gets one row, in container order; the row is used as a
                // DungeonInfo, and its info button gets its own handler.
                UIListItem addElement =  eliteDungeon.DungeonList.Add(new ListItem());
                NGameObject.NControl.NEliteDungeon.DungeonInfo dungeonInfo = addElement as NGameObject.NControl.NEliteDungeon.DungeonInfo;
                dungeonInfo.BtnDungeonInfo.Handler = new NGameProcess.NField.NHandler.NControl.NEliteDungeon.DungeonInfo();

                ClientLogic.Table.NFlyweight.NWorld.Elite.Flyweight eliteDungeonFlyweight = ( dungeon.pair as ClientLogic.Table.NFlyweight.NWorld.Elite.Flyweight );
                // The row icon is the boss icon name with "_s" appended, while the detail panel
                // uses the plain name.
                string itemIconPath = eliteDungeonFlyweight.BossIcon.Value + "_s";
                dungeonInfo.ItemIcon.SetSprite( itemIconPath );
                dungeonInfo.Flyweight = dungeon;
                dungeonInfo.ListIndex = count;

                Logic.NFeature.NProperty.Elite.EliteDungeon entity1;
                // A dungeon whose user entry ends after the current server local time is active.
                // It becomes the selection and blocks the level-based choice for later rows,
                // though a later active dungeon still replaces it.
                bool result = eliteDungeonTree.TryGetValue(dungeon.Index.Value, out entity1);
                if( result == true )
                {
                    if( Swift.Infra.Clock.Static.ServerTime.LocalTime() < entity1.endDateTime )
                    {
                        findEntity = true;
                        isFindInitializePos = true;
                        initializeListIndex = count;
                    }
                }

                // Closed dungeons show the coming-soon set. Open ones whose minimum level the
                // player meets can be selected. The rest show a disabled set with the required
                // level text.
                if( dungeon.IsOpen.Value == false )
                {
                    dungeonInfo.CommingSoonSet.SetActive( true );
                }
                else if( dungeon.MinLevel.Value <= userLevel )
                {
                    // Until an active dungeon is found, each eligible row overwrites the choice,
                    // so the last eligible one wins. Example: minimum levels 10, 20 and 30 at
                    // player level 25, with none active, select row 0 and then row 1, and row 1
                    // stays.
                    if( findEntity == false )
                    {
                        isFindInitializePos = true;
                        initializeListIndex = count;
                    }
                }
                else{
                    dungeonInfo.EnableSet.SetActive( false );
                    dungeonInfo.DisableSet.SetActive( true );
                    // Gives text such as "Lv.30 " followed by the EliteDungeon_LevelDesc message.
                    string enableDesc = string.Format("Lv.{0} {1}", dungeon.MinLevel.Value, enableDescLanguageCode);
                    dungeonInfo.TextLevel.SetText( enableDesc );
                }
                // The PassElite option forces every row to the enabled look, but it does not
                // change which row is selected or whether create and enter are available.
                if( allPass == true )
                {
                    dungeonInfo.CommingSoonSet.SetActive( false );
                    dungeonInfo.PassSet.SetActive( false );
                    dungeonInfo.EnableSet.SetActive( true );
                    dungeonInfo.DisableSet.SetActive( false );
                }
                ++count;
            }
			
            // The move buttons appear only when the table has more than five entries.
            if( 5 < tableContainer.ListCount )
            {
                eliteDungeon.BtnMoveObject.SetActive( true );
            }

            // The chosen row is looked up by its position, and it drives the whole detail panel.
            ListItem searchItem = eliteDungeon.DungeonList.Search(initializeListIndex);
            NGameObject.NControl.NEliteDungeon.DungeonInfo selectItem = searchItem.Item as NGameObject.NControl.NEliteDungeon.DungeonInfo;

            eliteDungeon.CurrentListItemIndex = initializeListIndex;

            // With no active or eligible dungeon, create and enter are hidden and their disabled
            // versions are shown.
            eliteDungeon.BtnCreate.gameObject.SetActive( isFindInitializePos );
            eliteDungeon.BtnEnter.gameObject.SetActive( isFindInitializePos );
            eliteDungeon.BtnCreateDisableObject.gameObject.SetActive( !isFindInitializePos );
            eliteDungeon.BtnEnterDisableObject.gameObject.SetActive( !isFindInitializePos );
			
            ClientLogic. Table.NFlyweight.NWorld.Elite.Flyweight eliteDungeonFlyweightInitialize = ( selectItem.Flyweight.pair as ClientLogic.Table.NFlyweight.NWorld.Elite.Flyweight );
            eliteDungeon.BossIcon.SetSprite( eliteDungeonFlyweightInitialize.BossIcon.Value );
            
            string  eliteDungeonName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(eliteDungeonFlyweightInitialize.NameCode.Value);
            eliteDungeon.Name.SetText( eliteDungeonName );
            eliteDungeon.Level.SetText( "Lv." + selectItem.Flyweight.MinLevel.Value.ToString() + " " + enableDescLanguageCode );
            eliteDungeon.RecommendLevel.SetText( selectItem.Flyweight.RecommendMinLevel.Value.ToString() + " ~ " + selectItem.Flyweight.RecommendMaxLevel.Value.ToString() );
            eliteDungeon.FightingPower.SetText( (long)selectItem.Flyweight.FightingPower.Value );
            string bossName = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(eliteDungeonFlyweightInitialize.BossNameCode.Value);
            string dropItem = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(eliteDungeonFlyweightInitialize.DropItemCode.Value);
            eliteDungeon.BossName.SetText( bossName );
            eliteDungeon.DropItem.SetText( dropItem );

            int ticketCount = 0;
            Logic.NFeature.NProperty.Ticket.TicketData entity;
            // The ticket count comes from the ticket entry keyed 1, and it is 0 when the player
            // has no such entry.
            bool result2 = Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(1, out entity);
            if( result2 == true )
            {
                ticketCount = entity.count;
            }

            Logic.NFeature.NProperty.Elite.EliteDungeon entity2;
            // remainTime stays 0 when the selected dungeon has no user entry or its end time has
            // passed; otherwise it is the gap in ticks of 100 ns each.
            long remainTime = 0;
            bool result3 = eliteDungeonTree.TryGetValue(selectItem.Flyweight.Index.Value, out entity2);
            if( result3 == true )
            {
                System.DateTime time = Swift.Infra.Clock.Static.ServerTime.LocalTime();
                if( time < entity2.endDateTime )
                {
                    remainTime = entity2.endDateTime.Ticks - time.Ticks;
                }
            }

            // With no time left, the panel shows the ticket count as "x N"; otherwise it shows the
            // remaining time.
            if( remainTime == 0 )
            {
                eliteDungeon.RemainTimeObject.SetActive( false );
                eliteDungeon.RemainTicketObject.SetActive( true );
                string ticketDesc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EliteDungeon_RemainTicket_Desc");
                string ticketCountText = "x " + ticketCount.ToString();
                eliteDungeon.ChallengeDesc.SetText( ticketDesc );
                eliteDungeon.Challenge.SetText( ticketCountText );
            }
            else{
                TimeSpan time = new TimeSpan( remainTime );
                // Minutes are whole minutes; seconds are the remainder plus one, truncated, with
                // no padding. Example: 125.4 s left gives min 2 and sec (int)(5.4 + 1) = 6, shown
                // as "2 : 6".
                int min = (int)( time.TotalSeconds / 60 );
                int sec = (int)( ( time.TotalSeconds % 60 ) + 1 );
                if( sec != 0 )
                {
                    eliteDungeon.RemainTimeObject.SetActive( true );
                    eliteDungeon.RemainTicketObject.SetActive( false );
                    string timeDesc = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage("EliteDungeon_RemainTime_Desc");
                    string timeText = min.ToString() + " : " + sec.ToString();
                    eliteDungeon.ChallengeDesc.SetText( timeDesc );
                    eliteDungeon.RemainTime.SetText( timeText );
                }
            }

            ClientLogic.Table.NFlyweight.NMessage.EliteDungeonTip.Static entityTip = ClientLogic.Table.NFlyweight.NMessage.EliteDungeonTip.Static.Instance;
            int poolCount = entityTip.LanguageCodeList.Count;
			// Unity's integer Random.Range excludes the upper bound, so index falls in
			// 0..poolCount-1; the tip list must be non-empty for the lookup to succeed.
			int index = UnityEngine.Random.Range( 0, poolCount );
            string code = entityTip.LanguageCodeList[ index ];
            string data = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage( code );
            eliteDungeon.Tip.SetText( data );

            // Only the initially selected row gets the selection mark.
            selectItem.SelectMark.SetActive( true );
        }


        /// <summary>
        /// Handles the raw load result. It hands the asset and context to the Field's
        /// LoadCompleteUI, runs the typed setup above on the holder, and then applies fonts to the
        /// screen control.
        /// </summary>
        private static void LoadComplete( UnityEngine.Object obj, NGameObject.NResource.IContext context )
        {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            featureObject.LoadCompleteUI(obj, context);
            LoadComplete(featureObject.EliteDungeon);
            NGameObject.NControl.EliteDungeon eliteDungeonControl = featureObject.EliteDungeon.Control;
            NGameProcess.NField.NHandler.NControl.Common.SetFont(eliteDungeonControl);
        }



        public static void Close()
        {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            if( featureObject.EliteDungeon == null )
            {
                return;
            }

            NGameObject.NControl.EliteDungeon eliteDungeon = featureObject.EliteDungeon.Control;
            // Rows added during load are removed before the holder is unloaded.
            eliteDungeon.DungeonList.RemoveAll();

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteDungeon>.Unload( featureObject.EliteDungeon );
            featureObject.EliteDungeon = null;
        }
    }

    public class EliteEffect
    {

        public EliteEffect()
        {

        }

        private static void Open()
        {
            // Called from both load callbacks: marks the control for its first animation and
            // disables it; the chosen effect's own game object is activated afterwards.
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            featureObject.EliteEffect.Control.firstAnim = true;
            featureObject.EliteEffect.Control.Enable( false );
        }

        public static void Close()
        {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            if( featureObject.EliteEffect == null )
            {
                return;
            }
            
            // A holder whose Control is missing is logged and dropped without being passed to
            // Unload.
            if( null == featureObject.EliteEffect.Control )
            {
                UnityEngine.Debug.LogError( "EliteEffect Control is null : " + featureObject.EliteEffect.index);
                featureObject.EliteEffect = null;
                return;
            }

            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteEffect>.Unload( featureObject.EliteEffect );
            featureObject.EliteEffect = null;
        }

        public static void Close(NGameObject.NControl.IControl control)
        {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            // Unloads for a given control and asserts that it is the current effect's control, so
            // it expects an effect to be loaded.
            Trace.Assert(control == featureObject.EliteEffect.Control);
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteEffect>.Unload( featureObject.EliteEffect );
            featureObject.EliteEffect = null;
        }

        //------------------------------------------------------------------------------------------
        // Public Static
        //------------------------------------------------------------------------------------------
        public static void PlayAnim(byte index)
        {
            // Only one effect plays at a time: a call while a holder exists is dropped, not
            // queued. The index is stored on the holder for LoadComplete1.
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            if( featureObject.EliteEffect != null )
            {
                return;
            }

            featureObject.EliteEffect = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteEffect>.Load( LoadComplete1 );
            featureObject.EliteEffect.index = index;
        }

        private static void LoadComplete1(NGameObject.NObject.NField.NControl.EliteEffect objectControl)
        {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == featureObject.EliteEffect);

            Open();

            int count = featureObject.EliteEffect.Control.EffectList.Count;
            // An index at or past the end of EffectList closes the holder without playing
            // anything; for example, index 3 with three effects closes.
            if( featureObject.EliteEffect.index >= count)
            {
                Close();
                return;
            }
            
            EffectData effect = featureObject.EliteEffect.Control.EffectList[ (int)featureObject.EliteEffect.index ];
            effect.gameObject.SetActive( true );
            effect.EffectAnim.PlayAnim( effect.EffectName );
            
            // Sound plays only when the effect has a non-empty SoundPath; the asset is inserted
            // into the shared asset container before it is played.
            if( string.Empty.Equals( effect.SoundPath ) == false )
            {
                NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( effect.SoundPath, true );
                NBase.NObject.Static.Instance.SceneSound.PlayUIEffect( asset );
            }
        }


        public static void PlayAnim(byte index, UIWidget target, int offset)
        {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            if( featureObject.EliteEffect != null )
            {
                return;
            }

            // Works like the single-argument PlayAnim, but also keeps a target widget, which
            // LoadComplete2 uses for the render queue observer; offset is not stored.
            featureObject.EliteEffect = NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.EliteEffect>.Load( LoadComplete2 );
            featureObject.EliteEffect.index = index;
            featureObject.EliteEffect.target = target;
        }

        private static void LoadComplete2(NGameObject.NObject.NField.NControl.EliteEffect objectControl)
        {
            NGameObject.NObject.Field featureObject = NGameObject.NObject.Static.Instance.Field;
            Trace.Assert(objectControl == featureObject.EliteEffect);

            Open();

            int count = featureObject.EliteEffect.Control.EffectList.Count;
            if( featureObject.EliteEffect.index >= count)
            {
                Close();
                return;
            }
            
            EffectData effect = featureObject.EliteEffect.Control.EffectList[ (int)featureObject.EliteEffect.index ];
            UIBase.NUtility.RenderQueueObserver renderQueueObserver;
            // A RenderQueueObserver is added to the effect sprite's game object and set to observe
            // the stored target widget, with 1 as its second argument, before the effect is
            // activated.
            renderQueueObserver = effect.EffectAnim.Sprite.gameObject.AddComponent<UIBase.NUtility.RenderQueueObserver>();
            renderQueueObserver.Observe( featureObject.EliteEffect.target, 1 );
            effect.gameObject.SetActive( true );
            effect.EffectAnim.PlayAnim( effect.EffectName );

            // Here the sound asset is inserted and played without a check of SoundPath for empty.
            NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert( effect.SoundPath, true );
            NBase.NObject.Static.Instance.SceneSound.PlayUIEffect( asset );
        }
    }
}
