/*
 * Decides whether a ticket item may be used and sends QA_UseTicket for it. A general check against
 * the ticket's own required level runs first, and then the ticket type picks the path.
 * EliteDungeon and MiniDungeon tickets also need the level set for that menu in the MenuVisible
 * table, and must not push the held ticket count over a configured maximum. FriendFollow tickets
 * are sent with no further check. Any other ticket type passes the level check and then sends
 * nothing.
 */
namespace NGameProcess.NField.NHandler.NControl.NItemPopup.NButtonSet.NSuitBag_Bag_Info.NBtnUse
{
    using System;
    using ClientLogic.Table.NFlyweight.NLanguage;
    using ClientLogic.Table.NFlyweight.NMenuVisible;
    using ClientLogic.Table.NFlyweight.NMessage;
    using static Logic.NFeature.NProperty.Ticket;
    using Logic.NPerform.NGame;
    using NGameProcess.NField.NFunction.NResource;

    /// <summary>
    /// 각종 티켓 사용
    /// </summary>
    public class Ticket : NBase.NObject.IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {

        }

        public void OnUp()
        {
            var iteminfo = (NGameObject.NControl.NItemPopup.NData.Info)UIBase.NComponent.Static.Instance.Temp.Key;

            int myLevel = Logic.Static.Entity.User.Property.Player.Level.Level.Index.Value;
            // The check is a strict less-than, so a player exactly at the ticket's level passes
            // this first check.
            if (myLevel < iteminfo.ItemFlyweight.Ticket.Level)
            {
                string name = "UseTicket_NotEnoughLevel";
                SystemMessage.Flyweight msgflyweight = SystemMessage.Static.Instance.Container.SearchCode(name);
                MessageType.Flyweight msgType = msgflyweight.MessageType.Flyweight;
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(name);
                string msg = string.Format(language.Msg.Value, iteminfo.ItemFlyweight.Ticket.Level);
                //채팅메시지 출력
                NFunction.NUI.SystemMessage.Notify(msg, msgType);
                return;
            }

            //티켓레벨을 검사한다.
            if (iteminfo.ItemFlyweight.Ticket.TicketType == Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.EliteDungeon)
            {
                // The menu's level row is found by using the enum name as a string code; when no
                // row exists, the menu level check is skipped.
                MenuVisible.Flyweight minlimit = MenuVisible.Static.Instance.Container.SearchCode(MenuVisible.ECategory.EliteDungeon.ToString());
                if (minlimit != null)
                {
                    int ticketLevel = minlimit.Level.Value;
                    // For example, with a menu level of 40, a level-35 player gets the message
                    // with 40 filled in, rather than the ticket's own level.
                    if (myLevel < ticketLevel)
                    {
                        string name = "UseTicket_NotEnoughLevel";
                        SystemMessage.Flyweight msgflyweight = SystemMessage.Static.Instance.Container.SearchCode(name);
                        MessageType.Flyweight msgType = msgflyweight.MessageType.Flyweight;
                        ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(name);
                        string msg = string.Format(language.Msg.Value, ticketLevel);
                        //채팅메시지 출력
                        NFunction.NUI.SystemMessage.Notify(msg, msgType);
                        return;
                    }
                }


                //용도검사
                int count = 0;
                TicketData itemInfo;
                // Held elite dungeon tickets are read from TicketTree under key 1; a missing entry
                // counts as zero held.
                if (Logic.Static.Entity.User.Ticket.TicketTree.TryGetValue(1, out itemInfo) == true)
                {
                    count = itemInfo.count;
                }

                int ticketDecision = iteminfo.ItemFlyweight.Ticket.Count + count; //티켓아이템수+이미 보유하고잇는 수
                // The limit is inclusive. For example, with a maximum of 5 and 3 tickets held, a
                // 2-ticket item gives 5 and passes, while a 3-ticket item gives 6 and is refused.
                if (Logic.NConfig.Static.NLogic.Ticket.MaxEliteDungeonTicket < ticketDecision)
                {
                    NFunction.NUI.SystemMessage.Notify("Ticket_OverCount");
                    return;
                }
                // Returning after the send keeps the later type checks from running for this item.
                Logic.NPerform.NGame.NItem.QA_UseTicket.Send(iteminfo.ItemFeature.Base.ItemNo);
                return;
            }

            if (iteminfo.ItemFlyweight.Ticket.TicketType == Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.FriendFollow)
            {
                // FriendFollow tickets skip both the menu level check and the count check.
                Logic.NPerform.NGame.NItem.QA_UseTicket.Send(iteminfo.ItemFeature.Base.ItemNo);
                return;
            }

            //티켓레벨을 검사한다.
            if (iteminfo.ItemFlyweight.Ticket.TicketType == Logic.NTable.NFlyweight.NItem.Item.BinaryTicket.ETicketType.MiniDungeon)
            {
                // The same menu level rule as the elite dungeon path applies here, using the
                // MiniDungeon row.
                MenuVisible.Flyweight minlimit = MenuVisible.Static.Instance.Container.SearchCode(MenuVisible.ECategory.MiniDungeon.ToString());

                if (minlimit != null)
                {

                    int ticketLevel = minlimit.Level.Value;
                    if (myLevel < ticketLevel)
                    {
                        string name = "UseTicket_NotEnoughLevel";
                        SystemMessage.Flyweight msgflyweight = SystemMessage.Static.Instance.Container.SearchCode(name);
                        MessageType.Flyweight msgType = msgflyweight.MessageType.Flyweight;
                        ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(name);
                        string msg = string.Format(language.Msg.Value, ticketLevel);
                        //채팅메시지 출력
                        NFunction.NUI.SystemMessage.Notify(msg, msgType);
                        return;
                    }
                }


                //용도검사
                //티켓아이템수+이미 보유하고잇는 수
                int count = Logic.Static.Entity.User.Property.MiniDungeon.RemainTicket;
                // The held amount here comes from the mini dungeon's RemainTicket rather than a
                // TicketTree entry. The sum is compared with MaxMiniDungeonTicket in the same way,
                // so a total equal to the maximum still passes.
                int ticketDecision = iteminfo.ItemFlyweight.Ticket.Count + count;
                if (Logic.NConfig.Static.NLogic.Ticket.MaxMiniDungeonTicket < ticketDecision)
                {
                    NFunction.NUI.SystemMessage.Notify("Ticket_OverCount");
                    return;
                }
                Logic.NPerform.NGame.NItem.QA_UseTicket.Send(iteminfo.ItemFeature.Base.ItemNo);
                return;
            }



        }

    }
}
