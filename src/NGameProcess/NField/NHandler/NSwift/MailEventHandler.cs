/*
 * Keeps the mailbox window in step with the account and character mail trees held on the static
 * Logic entities. Opening the mailbox shows the account tab. Switching tabs clears the list and
 * rebuilds it from one tree, sorted newest first by MailSort, skipping mail already listed and
 * deleting expired entries along the way. Receive and remove events delete the mail from whichever
 * tree holds it, then update the list, the receive-effect queue or the scroll position.
 * OnMailBoxCountReflash copies both tree counts into MailCount and sets the new-mail marks, and
 * the private helpers turn a mail's sort code and attachment into an icon, label, title and body.
 */
using System;
using System.Collections;
using System.Collections.Generic;


using Logic;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NTable;

using ClientLogic.Table.NFlyweight.NLanguage;
using ClientLogic.Table.NFlyweight.NMessage;
using ClientLogic.Table.NFlyweight.NItem;

using NGameObject.NObject;
using NGameObject.NControl;
using NGameObject.NControl.NMail;

using NGameProcess.NField.NHandler.NControl.NMail;


using UIBase.NComponent;

using UnityEngine;

using Swift.Infra.Clock;


namespace NGameProcess.NField.NHandler.NSwift
{
    /// <summary>
    /// Orders mail by CreateTime, newest first; equal times compare as 0, and List.Sort is not
    /// stable, so mails with the same time may come out in any order.
    /// </summary>
    class MailSort : IComparer<Logic.NFeature.NProperty.Mail.Data>
    {
        public MailSort( )
        {
        }

        public int Compare( Logic.NFeature.NProperty.Mail.Data left, Logic.NFeature.NProperty.Mail.Data right )
        {
            // If left was created at 10:00 and right at 09:00, the result is -1 and left is placed
            // first.
            if( left.CreateTime > right.CreateTime )
            {
                return -1;
            }
            
            if( left.CreateTime < right.CreateTime )
            {
                return 1;
            }

            return 0;
        }
    }

    class GameMail : IGameMail
    {
        public GameMail()
        {
        }

        //! 우편함 탭 초기 접속
        public void OnOpen()
        {
            if( NGameObject.NObject.Static.Instance.Field.MailBox == null )
            {
                return;
            }

            // When a mailbox exists, opening it always starts on the account tab.
            this.OnChangeTab( Logic.NFeature.NProperty.Mail.MailType.Account );
        }

        //! 우편함 탭 이동
        public void OnChangeTab( Logic.NFeature.NProperty.Mail.MailType tabType )
        {
            if( NGameObject.NObject.Static.Instance.Field.MailBox == null )
            {
                return;
            }

            MailBox control = NGameObject.NObject.Static.Instance.Field.MailBox.Control;

            // Both tabs start from an empty list; any other tab type leaves it empty but still
            // updates the counts below.
            control.MailListRemoveAll();

            if( tabType == Logic.NFeature.NProperty.Mail.MailType.Character )
            {
                // The character tree is copied into a list so it can be sorted; InsertMail
                // receives false so the items are marked as character mail.
                List<Logic.NFeature.NProperty.Mail.Data> sortDataList = new List<Logic.NFeature.NProperty.Mail.Data>();

                foreach( KeyValuePair<long, Logic.NFeature.NProperty.Mail.Data> pair in Logic.Static.Entity.User.Mail.DataTree  )
                {
                    sortDataList.Add( pair.Value );
                }

                sortDataList.Sort( new MailSort() );

                foreach( Logic.NFeature.NProperty.Mail.Data mailData in sortDataList )
                {
                    this.InsertMail( mailData, false );
                }
            }
            else if( tabType == Logic.NFeature.NProperty.Mail.MailType.Account )
            {
                List<Logic.NFeature.NProperty.Mail.Data> sortDataList = new List<Logic.NFeature.NProperty.Mail.Data>();

                // Account mail is handled the same way, with InsertMail receiving true.
                foreach( KeyValuePair<long, Logic.NFeature.NProperty.Mail.Data> pair in Logic.Static.Entity.Account.Mail.DataTree  )
                {
                    sortDataList.Add( pair.Value );
                }

                sortDataList.Sort( new MailSort() );

                foreach( Logic.NFeature.NProperty.Mail.Data mailData in sortDataList )
                {
                    this.InsertMail( mailData, true );
                }
            }

            // The list is reset, sorted and has its blank object refreshed only after every insert
            // has run.
            control.MailList.ResetPosition();
            control.MailList.Sort();
            control.BlankObjectRefresh();
            // Counts are read after the inserts because InsertMail removes expired mail from the
            // trees.
            int accountMailCount = Logic.Static.Entity.Account.Mail.DataTree.Count;
            int characterMailCount  = Logic.Static.Entity.User.Mail.DataTree.Count;

            control.SetAccountCountText   ( accountMailCount ); ;
            control.SetCharacterCountText ( characterMailCount );

            OnMailBoxCountReflash();
        }

        //! 우편함 리시브
        public void OnInsertMail( bool isAccountMail )
        {
            if( NGameObject.NObject.Static.Instance.Field == null ||
                NGameObject.NObject.Static.Instance.Field.MainInterface == null ||
                null == NGameObject.NObject.Static.Instance.Field.MainInterface.Control )
            {
                return;
            }
            OnMailBoxCountReflash();
        }

        //! 우편 받기 성공
        public void OnReceiveMail( long mailNo )
        {
            // Both trees are checked, and the mail number is removed from any tree that holds it,
            // with that tree's MailCount resynced from its size.
            bool isFindAccountMail = Logic.Static.Entity.Account.Mail.DataTree.ContainsKey( mailNo );
            if( isFindAccountMail == true )
            {
                Logic.Static.Entity.Account.Mail.DataTree.Remove( mailNo );
                Logic.Static.Entity.Account.Mail.MailCount = Logic.Static.Entity.Account.Mail.DataTree.Count;
            }

            bool isFindCharacterMail = Logic.Static.Entity.User.Mail.DataTree.ContainsKey( mailNo );
            if ( isFindCharacterMail == true )
            {
                Logic.Static.Entity.User.Mail.DataTree.Remove( mailNo );
                Logic.Static.Entity.User.Mail.MailCount = Logic.Static.Entity.User.Mail.DataTree.Count;
            }

            // Counts and menu marks are refreshed before the mailbox check, so they update even
            // when the mailbox is closed.
            OnMailBoxCountReflash();

            if( NGameObject.NObject.Static.Instance.Field.MailBox == null )
            {
                return;
            }

            MailBox control = NGameObject.NObject.Static.Instance.Field.MailBox.Control;

            // Only mail tracked in dicReward gets a receive effect; any other received mail stops
            // here.
            if ( control.dicReward.Count == 0 )
            {
                return;
            }

            if ( control.dicReward.ContainsKey( mailNo ) == false )
            {
                return;
            }

            MailItem mailItem = control.dicReward[ mailNo ];

            // A success entry carrying the item is queued and the mail leaves dicReward. Each
            // reply lowers RewardAllSendCount, so a batch of 3 counts 2, 1, 0 and the queued
            // effects start on the last one.
            ReceiveEffectUpdater.Data data = new ReceiveEffectUpdater.Data();
            data.success = true;
            data.mailItem = mailItem;
            control.ReceiveEffectUpdater.queue.Enqueue( data );

            control.dicReward.Remove( mailNo );

            control.RewardAllSendCount--;
            if ( control.RewardAllSendCount == 0 )
            {
                control.dicReward.Clear();
                control.ReceiveEffectUpdater.RewardEffectStart();
            }
        }

        //! 우편 받기 실패
        public void OnReceiveMailFail( )
        {
            if( NGameObject.NObject.Static.Instance.Field.MailBox == null )
            {
                return;
            }

            MailBox control = NGameObject.NObject.Static.Instance.Field.MailBox.Control;

            // A failure lowers the same counter and queues an entry with no item, so a batch with
            // failures still reaches zero and plays. Its dicReward entry is cleared only by the
            // Clear at zero.
            control.RewardAllSendCount--;

            ReceiveEffectUpdater.Data data = new ReceiveEffectUpdater.Data();
            data.success = false;
            data.mailItem = null;
            control.ReceiveEffectUpdater.queue.Enqueue( data );

            if ( control.RewardAllSendCount == 0 )
            {
                control.dicReward.Clear();
                control.ReceiveEffectUpdater.RewardEffectStart();
            }
        }

        //! 우편 삭제
        public void OnRemoveMail( long mailNo, int failCount  = 0  )
        {
            // Logs the mail number before any tree or list changes.
            Debug.Log( string.Format( "OnRemoveMail(No:{0})", mailNo ) );

            bool isFindAccountMail = Logic.Static.Entity.Account.Mail.DataTree.ContainsKey( mailNo );
            if( isFindAccountMail == true )
            {
                Logic.Static.Entity.Account.Mail.DataTree.Remove( mailNo );
                Logic.Static.Entity.Account.Mail.MailCount = Logic.Static.Entity.Account.Mail.DataTree.Count;
            }

            bool isFindCharacterMail = Logic.Static.Entity.User.Mail.DataTree.ContainsKey( mailNo );
            if ( isFindCharacterMail == true )
            {
                Logic.Static.Entity.User.Mail.DataTree.Remove( mailNo );
                Logic.Static.Entity.User.Mail.MailCount = Logic.Static.Entity.User.Mail.DataTree.Count;
            }

            if( NGameObject.NObject.Static.Instance.Field.MailBox == null )
            {
                return;
            }

            MailBox control = NGameObject.NObject.Static.Instance.Field.MailBox.Control;

            // If no list item matches, selectIndex and hide stay at 0; otherwise hide is the
            // height of the removed item.
            int     selectIndex = 0;
            float   hide        = 0.0f;

            // Searches linearly for the first MailItem with this number, skipping non-mail
            // entries. The count label of that item's tab is updated before the item is removed,
            // and the loop stops at the match.
            for( int ii = 0; ii < control.MailList.ListItem.Count; ++ii )
            {
                UIBase.NComponent.NList.ListItem listItem = control.MailList.ListItem[ ii ] as UIBase.NComponent.NList.ListItem;
                
                MailItem mailItem = listItem.Item as MailItem;
                if( mailItem == null )
                {
                    continue;
                }

                if( mailItem.MailNo != mailNo )
                {
                    continue;
                }

                if( mailItem.IsAccountMail == true )
                {
                    control.SetAccountCountText( Logic.Static.Entity.Account.Mail.MailCount );
                }
                else
                {
                    control.SetCharacterCountText( Logic.Static.Entity.User.Mail.MailCount );
                }

                selectIndex = ii;
                hide        = mailItem.DefaultSize.y;
                control.MailList.Remove( ii, true );
                break;
            }

            // The spring is turned off before sorting, so the manual scroll correction below is
            // not overridden by the spring.
            control.MailList.ScrollView.DisableSpring();

            control.MailList.Sort();

            // viewMaxLine is the panel height plus the scroll view's local y. totalSpace assumes
            // every remaining item is as tall as the removed one; with 4 items, height 100 and
            // interval 10 it is 440.
            int     remainCount = control.MailList.ListItem.Count;
            float   panelHeight = control.MailList.ScrollView.panel.GetViewSize().y;
            float   areaY       = control.MailList.ScrollView.transform.localPosition.y;
            float   viewMaxLine = panelHeight + areaY;

            float totalSpace        = ( hide * remainCount ) + ( control.MailList.Interval * remainCount );

            // With panel 500 and areaY 50, viewMaxLine is 550 and 440 fits inside the panel, so
            // the list moves by -50. With panel 400 and areaY 100, viewMaxLine is 500, and diff =
            // 440 - 500 = -60 moves it by -60. A list reaching past viewMaxLine is not moved.
            if ( totalSpace < viewMaxLine )
            {
                if (panelHeight > totalSpace )
                {
                    //! 지울 아이템의 Move Spring은 돌아 가지 않기 때문에 현재 위치로 강제 이동을 시킨다.
                    control.MailList.ScrollView.MoveRelative( new Vector2(0, -areaY) );
                }
                else
                {
                    float    diff          = totalSpace - viewMaxLine;
                    control.MailList.ScrollView.MoveRelative( new Vector2( 0, diff ) );
                }
            }

            control.BlankObjectRefresh();
            OnMailBoxCountReflash();
        }

        //! 우편함에 들어온 우편 개수에 따른 숫자 갱신
        public void OnMailBoxCountReflash( )
        {
            // Each guard returns early, so stored MailCount values are left unchanged until the
            // main interface control exists.
            if ( NGameObject.NObject.Static.Instance.Field == null )
            {
                return;
            }

            if ( NGameObject.NObject.Static.Instance.Field.MainInterface == null )
            {
                return;
            }

            if ( null == NGameObject.NObject.Static.Instance.Field.MainInterface.Control )
            {
                return;
            }

            int     accountCount        = Logic.Static.Entity.Account.Mail.DataTree.Count;
            int     characterCount       = Logic.Static.Entity.User.Mail.DataTree.Count;

            // MailCount is overwritten from the tree sizes, so the menu refresh and later readers
            // see the same numbers.
            Logic.Static.Entity.Account.Mail.MailCount = accountCount;
            Logic.Static.Entity.User.Mail.MailCount = characterCount;

            NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MenuContainer.MailCountRefresh();

            // The new-mail mark is on when either tree has mail; 0 account mails and 2 character
            // mails turn it on.
            int    receiverCount = Logic.Static.Entity.Account.Mail.MailCount + Logic.Static.Entity.User.Mail.MailCount;

            if ( receiverCount == 0 )
            {
                NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MenuContainer.SetNewNotify( NGameObject.NControl.NMainInterface.MenuContainer.MenuType.Mail, false );
                NGameProcess.NField.NFunction.NUI.Menu.SetNewMark( global::NGameObject.NControl.Menu.EType.Mail, false );
            }
            else
            {
                NGameObject.NObject.Static.Instance.Field.MainInterface.Control.MenuContainer.SetNewNotify( NGameObject.NControl.NMainInterface.MenuContainer.MenuType.Mail, true );
                NGameProcess.NField.NFunction.NUI.Menu.SetNewMark( global::NGameObject.NControl.Menu.EType.Mail,                         true );
            }
        }

        //! 우편함에 해당 메일 넣어주기
        private void InsertMail( Logic.NFeature.NProperty.Mail.Data mailData, bool isAccountMail )
        {
            // Logs the mail's fields before the duplicate and expiry checks.
            Debug.Log( string.Format( "OnInsertMail(MailType:{0}, No:{1}, Sort:{2} Title:{3}, AttachType:{4}, AttachKey:{5}, AttachValue:{6}, ExpireTime:{7}, )", 
                                             mailData.MailType, mailData.MailNo, mailData.Sort, mailData.MessageCode.Desc, mailData.AttachType, mailData.AttachKey, mailData.AttachValue, mailData.ExpireTime ) );

            MailBox control = NGameObject.NObject.Static.Instance.Field.MailBox.Control;

            //! 이미 들어 있는 녀석이면 할 필요가 없다.
            if ( null != control.SearchMail( mailData.MailNo ) )
            {
                return;
            }

            //! 만료가 지난 메시지들은 인벤에 추가를 하지 않음.
            System.DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            if ( currentTime >= mailData.ExpireTime )
            {
                if ( isAccountMail == true )
                {
                    Logic.Static.Entity.Account.Mail.DataTree.Remove( mailData.MailNo ); 
                    Logic.Static.Entity.Account.Mail.MailCount = Logic.Static.Entity.Account.Mail.DataTree.Count;

                    control.SetAccountCountText( Logic.Static.Entity.Account.Mail.MailCount );
                }
                else
                {
                    Logic.Static.Entity.User.Mail.DataTree.Remove( mailData.MailNo );
                    Logic.Static.Entity.User.Mail.MailCount = Logic.Static.Entity.User.Mail.DataTree.Count;

                    control.SetCharacterCountText( Logic.Static.Entity.User.Mail.MailCount );
                }

                return;
            }

            // The new list entry is taken as a MailItem and filled with tab, number and end time
            // before its text is set.
            UIBase.NObject.NList.UIListItem  uiListItem = control.MailList.Add( new UIBase.NComponent.NList.ListItem(), true );
            MailItem            mailItem    = uiListItem as MailItem;

            mailItem.IsAccountMail  = isAccountMail;
            mailItem.MailNo         = mailData.MailNo;
            mailItem.EndTime        = mailData.ExpireTime;

            // Icon and label both come from the sort code, so a code outside 1 to 6 gets the
            // default icon and the event label together.
            string iconName = ChangeSortTypeToIconName(mailData.Sort);
            mailItem.MailTypeIcon.SetSprite(iconName, true);

            string text = ChangeSortType( mailData.Sort );
            mailItem.TextMailType.SetText( text, false );

            // The title and body are set first, then the attachment display and the remaining-time
            // display.
            ChangeMessage( mailItem, mailData.Sort, mailData.AttachType, mailData.AttachKey, mailData.AttachValue, mailData.MessageCode );
            mailItem.SetAttach( mailData.AttachType, mailData.AttachKey, mailData.AttachValue );
            mailItem.SetRemainTime( mailData.ExpireTime );

            // Each item gets its own Accept handler, with the item itself as the return key.
            mailItem.BtnAccept.Handler = new Accept( );
            mailItem.BtnAccept.SetReturnKey( mailItem );
        }

        //! Sort Type전환기
        private string ChangeSortType( int sort )
        {
            Language.BinaryFlyweight tc_language = null;
            // "Unknown" is replaced in every branch; any code other than 1 to 6, such as 9, shows
            // the event label.
            string              returnStr   = "Unknown";

            switch( sort )
            {
                case 1: returnStr = Language.Static.Instance.GetMessage("UI_MailItem_SortType_ActionHouse"); break; //"경매의 집";
                case 2: returnStr = Language.Static.Instance.GetMessage("UI_MailItem_SortType_Attendance") ; break; //"출석";
                case 3: returnStr = Language.Static.Instance.GetMessage("UI_MailItem_SortType_Present") ; break; //"선물";
                case 4: returnStr = Language.Static.Instance.GetMessage("UI_MailItem_SortType_Purchase") ; break; //"구매";
                case 5: returnStr = Language.Static.Instance.GetMessage("UI_MailItem_SortType_Coupon") ; break; //"쿠폰";
                case 6: returnStr = Language.Static.Instance.GetMessage("UI_MailItem_SortType_GmMessage") ; break; //"GM메시지";
                default: returnStr = Language.Static.Instance.GetMessage("UI_MailItem_SortType_Event") ; break; //"이벤트";
            }

            if( tc_language != null )
            {
                returnStr = tc_language.Msg.Value;
            }

            return returnStr;
        }

        //!Sort 타입 종류에 따른 Icon명 반환
        private string ChangeSortTypeToIconName( int sort )
        {
            switch( sort )
            {
                case 1: return "tro_icon13";        //! 경매의 집
                case 2: return "tro_icon15";        //! 출석
                case 3: return "tro_icon16";        //! 선물
                case 4: return "post_pop_gift_icon";//! 구매
                case 5: return "post_pop_coupon_icon";//! 쿠폰
                case 6: return "icon_w_86";         //! GM메시지
                default: return "tro_icon14";       //! 이벤트
            }
        }

        //! Mail Message를 변경해줍니다.
        private void ChangeMessage( MailItem mailItem, int sort, int attachType, long attachKey, int attachValue, Logic.NFeature.NProperty.Mail.Data.Message message )
        {
            // 메일 내용
            string body = message.Desc;
            // Desc is looked up as a language code; if it is found, the localized text becomes the
            // body, otherwise Desc itself is used.
            Language.BinaryFlyweight messageLanguage = Language.Static.Instance.Container.SearchCode( message.Desc );
            if(messageLanguage != null)
            {
                body = messageLanguage.Msg.Value;
            }

            // {0} 처리
            string attachTypeName = string.Empty;

            // This name fills the placeholder after the one that takes the attachment value. Types
            // 1 and 2 map to Mailbody_Cash, 3 and 4 to Mailbody_Money, 5, 6, 29 and 35 to their
            // own keys, and any other type leaves it empty.
            switch( attachType )
            {
                case 1:
                case 2:
                    attachTypeName = Language.Static.Instance.GetMessage( "Mailbody_Cash" );
                    break;
                case 3:
                case 4:
                    attachTypeName = Language.Static.Instance.GetMessage( "Mailbody_Money" );
                    break;
                case 5:
                    attachTypeName = Language.Static.Instance.GetMessage( "Mailbody_GoldLeaf" );
                    break;
                case 6:
                    attachTypeName = Language.Static.Instance.GetMessage( "Mailbody_Item" );
                    break;
                case 29:
                    attachTypeName = Language.Static.Instance.GetMessage( "Mailbody_Mureung" );
                    break;
                case 35:
                    attachTypeName = Language.Static.Instance.GetMessage( "Mailbody_GmMessage" );
                    break;
            }

            // {1} 처리
            string attachTypeValue = string.Empty;
            ClientLogic.Table.NFlyweight.NItem.Item.BinaryFlyweight attachItem = null;

            // Numeric attachment types show attachValue as text. Type 6 shows the localized name
            // of the item found by attachKey, which stays empty if no item is found.
            switch( attachType )
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                case 29:
                case 35:
                    attachTypeValue = attachValue.ToString();
                    break;
                case 6:
                    attachItem = ClientLogic.Table.NFlyweight.NItem.Item.Static.Instance.BinaryContainer.SearchIndex( (int)attachKey );
                    if(attachItem != null)
                    {
                        attachTypeValue = Language.Static.Instance.GetMessage( attachItem.Language );
                    }
                    break;
            }

            // 메시지
            string message2 = string.Empty;
           
            try
            {
                // Placeholders are filled in order until the first missing one. Indices below
                // Arguments.Count take arguments, index Count takes the attachment value and
                // Count+1 takes the attachment name. With one argument "GM", "{0}: {1} {2}"
                // becomes "GM: 500 Money".
                for( int ii = 0; ; ++ii )
                {
                    string str = "{" + ii + "}";
                    if( !body.Contains( str ))
                    {
                        break;
                    }

                    if( message.Arguments.Count > ii )
                    {
                        body = body.Replace(str, message.Arguments[ii]);
                    }

                    if( message.Arguments.Count == ii )
                    {
                        body = body.Replace(str, attachTypeValue);
                    }

                    if( message.Arguments.Count + 1 == ii )
                    {
                        body = body.Replace( str, attachTypeName );
                    }
                }

                message2 = body;
            }
            catch ( Exception e )
            {
                // Any exception during substitution is reported through Crittercism and leaves the
                // message empty.
                Crittercism.LogHandledException( e );
                message2 = string.Empty;
            }

         

            string title    = string.Empty;
            string content  = string.Empty;

            try
            {
                // A literal backslash-n becomes a real newline. Text before the first newline,
                // with \r trimmed, is the title and the rest is the content, so "Reward\nThanks"
                // splits into "Reward" and "Thanks".
                message2 = message2.Replace( "\\n", "\n" );

                int?    index = message2.IndexOf( '\n' );
                if( index != -1 )
                {
                    title   = message2.Substring( 0, (int)index ).Trim( new char[] { '\r' } );
                    content = message2.Substring( (int)index + 1 );
                }
                else
                {
                    // Without a newline, the title is the raw Desc code and the whole text is the
                    // content.
                    title   = message.Desc;
                    content = message2;
                }
            }
            catch ( Exception e )
            {
                // If an exception occurs here, title and content keep whatever was assigned before
                // it, starting from empty.
                Crittercism.LogHandledException( e );
            }

            mailItem.TextTitle.SetText    ( title, false );
            mailItem.TextMessage.SetText  ( content, false );
        }
        
        public void OnNoticeExpireMail()
        {
            //유효기간 임박 알림
            System.DateTime currentTime = Swift.Infra.Clock.Static.ServerTime.LocalTime();
            // Both trees are scanned, skipping mail that has already expired. The flag is set by
            // the first mail with fewer whole days left than ExpireMail_LimitedDay, and each loop
            // then stops. The warning is shown at most once.
            bool    noney   = false;
            foreach ( KeyValuePair< long, Logic.NFeature.NProperty.Mail.Data > pair in Logic.Static.Entity.User.Mail.DataTree )
            {
                if( currentTime >= pair.Value.ExpireTime )
                {
                    // 만료되면 알림 보내지 않음.
                    continue;
                }

                // TimeSpan.Days truncates, so 1 day and 23 hours counts as 1, which is below a
                // limit of 2.
                System.TimeSpan timeToExpire = pair.Value.ExpireTime - currentTime;
                    
                if ( Logic.NConfig.Static.NLogic.Mail.ExpireMail_LimitedDay > timeToExpire.Days  )
                {
                    noney = true;
                    break;
                }
            }

            foreach ( KeyValuePair< long, Logic.NFeature.NProperty.Mail.Data > pair in Logic.Static.Entity.Account.Mail.DataTree )
            {
                if( currentTime >= pair.Value.ExpireTime )
                {
                    // 만료되면 알림 보내지 않음.
                    continue;
                }

                System.TimeSpan timeToExpire = pair.Value.ExpireTime - currentTime;
                    
                if ( Logic.NConfig.Static.NLogic.Mail.ExpireMail_LimitedDay > timeToExpire.Days  )
                {
                    noney = true;
                    break;
                }
            }

            if (noney)
            {
                NGameProcess.NField.NFunction.NUI.SystemMessage.Notify( "ExpireMail_OnceDay" );
            }
        }
    }
}
