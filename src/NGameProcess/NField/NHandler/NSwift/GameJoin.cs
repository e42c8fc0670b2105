/*
 * Reacts to lobby, field, away-from-keyboard, currency, banner, kick and ping events by updating
 * the static field objects and interface controls. It keeps no state of its own and reads
 * everything from the static Logic entities and the NGameObject instance. Several handlers read
 * the current field once and check its controls for null before touching them, so they can run
 * while those windows are closed. The away-disconnect path records pet, riding and auto-play state
 * into a Restore object first, then switches that state off, stops player control, re-initialises
 * the player where it stands and closes open shop and bag windows. Several interface members have
 * empty bodies and do nothing here.
 */
using System;
using System.Linq;

using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NMessage;

using NGameObject.NObject.NStatic;

using NGameProcess.NField.NFunction;
using NGameProcess.NField.NFunction.NTransactionSet;
using NGameProcess.NField.NFunction.NUI;

using Logic;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NTable;
using Flyweight = Logic.NTable.NFlyweight.NCharacter.StaminaPurchase.Flyweight;

using NGameObject.NControl;
using NGameObject.NControl.NMainInterface;
using NGameObject.NObject;
using NGameObject.NToy;

using NGameProcess.NCreature;
using NGameProcess.NField;

using NBase.NProcess;

using UIBase.NComponent;

using UnityEngine;
using SelectChannel = NGameProcess.NField.NFunction.SelectChannel;
using MacroPreventPopup = NGameProcess.NField.NFunction.MacroPreventPopup;
using Storage = NGameProcess.NField.NFunction.Storage;
using WorldMap = NGameProcess.NField.NFunction.WorldMap;



namespace NGameProcess.NField.NHandler.NSwift
{
    class GameJoin : IGameJoin
    {
        public GameJoin()
        {
        }

        public void OnJoinLobby()
        {
            // While the session is paused, a lobby join is ignored, so the connect state and the
            // open world stay as they are.
            if ( Logic.Static.Entity.Session.Pause == true )
            {
                return ;
            }

            // The connect state moves to CharacterSelect and the field world closes before the
            // lobby facade starts; only then is the updater told about the new scene.
            NGameObject.NObject.Static.Instance.Global.Config.IsConnect = NGameObject.NObject.NStatic.Config.EConnectState.CharacterSelect;
            NGameObject.NObject.Static.Instance.Field.World.Close( ) ;

            NGameProcess.NLobby.Facade.Start( ) ;
            Updater.UpdateNewScene( ) ;
        }

        public void OnJoinField( )
        {
            // Joining a field refreshes quest flags, the channel shown on the road map, world map
            // and main interface, the party panel and both inventory-full marks, then rebuilds the
            // channel selector for the connected channel's group.
            Quest       .SetRefreshFlags();
            RoadMap     .RefreshChannel();
            WorldMap    .RefreshChannel();
            NGameProcess.NField.NFunction.NUI.MainInterface   .RefreshChannel();

            NGameProcess.NField.NFunction.NUI.NMainInterface .PartyPanel.UpdatePanel();

            NGameProcess.NField.NFunction.NUI.MainInterface.UpdateInvenFullMark();
            NGameProcess.NField.NFunction.NUI.Menu.UpdateInvenFullMark();

            SelectChannel.Build( Logic.Static.Entity.GameServer.ConnectedChannel.Group );
            Debug.Break();
        }

        //! 자리비움으로 접속종료
        public void OnAwayDisconnect()
        {
            // Restore is built with false and records pet, riding, auto-hunt and auto-quest state;
            // these captures must run before the steps below turn those features off, or there
            // would be nothing to record.
            NMonoBehaviour.Restore restore = new NMonoBehaviour.Restore( false );
            {
                restore.CapturePet();
                restore.CaptureRiding();
                restore.CaptureAutoHunt();
                restore.CaptureAutoQuest();
            }

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // A riding player has the vehicle removed from the creature, the ride button switched
            // off and the action reset to the normal extra action.
            if ( true == field.PC.IsRide )
            {
                NGameProcess.NCreature.Character .UpdateVehicle  ( field.PC.Creature, null ) ;
                field.MainInterface.Control.ControlContainer.RideSlot.ActiveButton.SetState( false, true );

                NGameProcess.NField.NFunction.NAction.NExtra.Normal .Set   ( field.PC, field.PC.ActionNew ) ;
            }

            {
                // Auto-hunt and every pet slot button are switched off with the same (false, true)
                // arguments used for the ride button.
                field.MainInterface.Control.ControlContainer.AutoHuntButton.SetState( false, true );
            }

            foreach ( PetSlot petSlot in field.MainInterface.Control.ControlContainer.ListPetSlot )
            {
                petSlot.ActiveButton.SetState( false, true );
            }

            // The field control lock is released first, and then the agent loses both world
            // navigation and control.
            NGameObject.NObject.Static.Instance.Field.Control.ReleaseLock();

            NGameObject.NObject.NField.Agent agent = field.PC;
            agent.LogicAgent.Property.Control.NavigateWorld = false;
            agent.LogicAgent.Property.Control.Enable = false;

            // The position is the walker's absolute x, or its absolute y when the current stock
            // base is vertical; the int cast truncates toward zero, so an absolute of (12.7, 40.2)
            // on a vertical base gives 40.
            int position = (int)( agent.ActionNew.Walker.Absolute.x );
            if( agent.ActionNew.Stock.Base.IsVertical == true )
            {
                position = (int)( agent.ActionNew.Walker.Absolute.y );
            }

            // Re-initialises the player in place, keeping dead state, terrain and look direction,
            // with the final flag false.
            Agent.InitializeUserAction( agent, agent.ActionNew.IsDead, agent.ActionNew.Walker.Terrain, position, agent.ActionNew.LookDirection, false );

            // Each open window is closed only when its object and control exist; a bag open
            // alongside the shop, gold-leaf shop or event-coin shop is closed through the
            // transaction-set Bag.
            if ( null != field.BuyItemInfo &&  null != field.BuyItemInfo.Control )
            {
                field.BuyItemInfo.Control.Close();
            }

            if ( null != field.Shop && null != field.Shop.Control && null != field.Bag && null != field.Bag )
            {
                NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
            }

            if ( null != field.GoldLeafShop && null != field.GoldLeafShop.Control )
            {
                field.GoldLeafShopBuyPopup.Control.BuyPopup.Close();
            }

            if ( null != field.GoldLeafShop && null != field.GoldLeafShop.Control && null != field.Bag && null != field.Bag )
            {
                NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
            }

            if ( null != field.EventCoinShop && null != field.EventCoinShop.Control && null != field.Bag && null != field.Bag )
            {
                NGameProcess.NField.NFunction.NTransactionSet.Bag.Close();
            }

            // The user sync flag is cleared only after the interface teardown above has run.
            Logic.Static.Entity.User.Sync = false ;

            if ( (null != field.AranBoostManager) )
            {
                field.AranBoostManager.Close();
            }
        }

        public void OnAwayFail()
        {
            // Shows the system message looked up by the key "AwayFail".
            NGameProcess.NField.NFunction.NUI.SystemMessage.Notify( "AwayFail" );
        }

        //! 자리비움으로 접속종료 대기중
        public void OnAwayPending()
        {
            // Fades out both the field's fade event and the global fader while the disconnect is
            // pending.
            NGameObject.NObject.Static.Instance.Field.FadeEvent.FadeOut();
            NBase.NObject.Static.Instance.Fader.FadeOut(null, true);
        }


        public void OnCreateCharacterFail( )
        {
        }

        public void OnCreateCharacter( Logic.NFeature.NAgent.LobbyUser agent )
        {
        }

        public void OnDeleteCharacter( long charNo )
        {
        }

        public void OnCancelDeleteCharacter( long charNo )
        {
        }

        public void SearchUserEqualWorld( IAgent agent, bool existParty )
        {
        }

        public void OnUpdateStamina( bool battle, int stamina )
        {
        }

        public void OnPurchaseStamina( int stamina, int purchaseCount, Flyweight         flyweight )
        {
        }

        public void OnInitStaminaPurchaseInfo( int purchaseCount, Flyweight         flyweight )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if( field.StaminaPopup == null )
            {
                return;
            }
        }

		//! 뷰 완료 수신 이벤트
        public void OnCompleteView( Logic.NConfig.UserView.Info info )
        {
            // An incomplete view shows the Not_Exist_User text, using the language table's message
            // and the system message table's type, and returns without passing the info to
            // UserInfo.Process.
            if( info.view.bCompleteView == false )
            {
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight tc_systemMsg       = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode( "Not_Exist_User" );
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight tc_language         = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode( "Not_Exist_User" );
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify(  tc_language.Msg.Value, tc_systemMsg.MessageType.Flyweight );
                return ;
            }

            UserInfo.Process( info );
        }

        public void OnAdjustCash( )
        {

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if ( null != field.MainInterface && null != field.MainInterface.Control )
            {
                // Account cash is cast to ulong and animated into the main status bar and, when
                // the bag exists, into its crystal value.
                field.MainInterface.Control.StatusContainer.CashValue.SetAnimText( (ulong)Logic.Static.Entity.Account.Cash, 1f, EAnimType.Money );
            }

            if ( null != field.Bag )
            {
                field.Bag.Control.bag.CrystalValue.SetAnimText( (ulong)Logic.Static.Entity.Account.Cash, 1f, EAnimType.Money );
            }
        }

        public void OnAdjustMoney( )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            if ( null != field.MainInterface && null != field.MainInterface.Control )
            {
                // User money updates the main status bar and the bag's gold value; the storage
                // board is redrawn only while the storage object is active in the hierarchy.
                field.MainInterface.Control.StatusContainer.MethoValue.SetAnimText( (ulong)Logic.Static.Entity.User.Bag.Money, 1f, EAnimType.Money );
            }

            if ( null != field.Bag )
            {
                field.Bag.Control.bag.GoldValue.SetAnimText( (ulong)Logic.Static.Entity.User.Bag.Money, 1f, EAnimType.Money );
            }

            if ( null != field.Storage && field.Storage.Control.storage.gameObject.activeInHierarchy )
            {
                Storage.UpdateBoard( true );
            }
        }

        public void OnAdjustGoldLeaf()
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if( null != field.Bag )
            {
                // Gold leaf is shown only in the bag, not in the main interface.
                field.Bag.Control.bag.TextGoldLeaf.SetAnimText( (ulong)Logic.Static.Entity.User.Bag.GoldLeaf, 1f, EAnimType.Money );
            }
        }

        public void OnBuyCharacterSlot( )
        {
        }

        //! 밴어 초기화
        public void OnInitBanner()
        {
            //banner를 초기화 한다.
            global::NHandler.Main.Instance.TapjoyListener.CreatePlacement();
        }

        //! 밴어 정보 갱신
        public void OnShowTapjoyBanner(Logic.NTable.NBanner.Tapjoy tapjoy)
        {
            // Forwards the banner data to the Tapjoy listener held by the main handler.
            global::NHandler.Main.Instance.TapjoyListener.RequestContent(tapjoy);
        }

        public void OnShowToyBanner( ushort index )
        {
            // The index becomes its decimal string as the banner key, so 7 shows the banner keyed
            // "7".
            string key = System.Convert.ToString( index );
            NGameObject.NToy.Static.Instance.Facade.ShowBanner( key );
        }

        public void OnCustomEvent( string name, string category, string p1, string p2 )
        {
            // The listener receives category before name, the reverse of this method's parameter
            // order, with a trailing 0.
            NGameObject.NTapjoy.TapjoyListener.TrackEvent(category, name, p1, p2, 0);
        }

        //! 강퇴
        public void OnKick( uint errorCode )
        {
            // Error code 0 shows the generic Notice_Kick message; any other code goes to the
            // server failure message table.
            if( errorCode == 0 )
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify( "Notice_Kick" );
            }
            else
            {
                NotifyServerMessage .FailMessage( errorCode ) ;
            }
        }

        //! 튜토리얼 친구검색 업데이트
        public void OnFirstFriends( )
        {
            // Reports the number of entries in the user's friend tree to the Tapjoy listener.
            NGameObject.NTapjoy.TapjoyListener.SetUserFreindCount( Logic.Static.Entity.User.Friend.Tree.Count );
        }

        //! 닉네임 변경
        public void OnChangeCharacterName( long charNo, string charName )
        {
        }

        //! 캐릭명 변경 실패
        public void OnBlockNickName( long charNo )
        {
        }

        //! 핑 측정
        public void OnPing( ulong diff )
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Returns without a field or main interface, so pings that arrive outside the field
            // are ignored.
            if ( null == field || null == field.MainInterface )
            {
                return;
            }

            // The raw round-trip value is shown with a unit, so a diff of 85 reads "85ms".
            field.MainInterface.Control.TextPing.SetText( diff + "ms", false );

            // The limits are tested in ascending order and each one is inclusive; with example
            // limits of 50, 100 and 200, a diff of 100 picks the second sprite and 201 picks the
            // fourth. The chain assumes VeryGood ≤ Good ≤ Nomal.
            ulong VeryGoodLimit = (ulong)Logic.NConfig.Static.NLogic.PingIcon.PingVeryGoodLimit;
            ulong GoodLimit     = (ulong)Logic.NConfig.Static.NLogic.PingIcon.PingGoodLimit;
            ulong NomalLimit    = (ulong)Logic.NConfig.Static.NLogic.PingIcon.PingNomalLimit;

            if ( diff <= VeryGoodLimit )
            {
                field.MainInterface.Control.PingIconSprite.SetSprite( "ping_icom01", false ); //최고
            }
            else if ( diff <= GoodLimit )
            {
                field.MainInterface.Control.PingIconSprite.SetSprite( "ping_icom02", false ); //좋음
            }
            else if ( diff <= NomalLimit )
            {
                field.MainInterface.Control.PingIconSprite.SetSprite( "ping_icom03", false ); //보통
            }
            else
            {
                field.MainInterface.Control.PingIconSprite.SetSprite( "ping_icom04", false ); //나쁨
            }
        }

        public void OnPreventMacro( int cautionCount )
        {
            // Opens the macro prevention popup with the server's caution count.
            MacroPreventPopup.Open( cautionCount );
        }
        
        public void OnChangeCrystal( )
        {
        }
    }
}
