/*
 * Picks an item from the user's bag by a small place code and registers it for sale through
 * QA_ItemSalesRegistration, with an NPC handle of 0. If no item matches, a failure event is raised
 * instead and nothing is posted.
 */
using System;
using Logic.NEvent;
using Logic.NFeature;
using Logic.NFeature.NResult;
using Logic.NPerform.NGame.NJoin;
using Swift.Infra;
using Swift.Infra.Network;
using Swift.Infra.Network.Packet;

namespace Logic.NPerform.NGame.NAuction
{
    public class QA_ItemSalesRegistrationTest : ICommand
    {
        // 멤버 필드
        private ushort place;
        private int itemStackCount;
        private long sellPrice;

        // 생성 및 관리
        public QA_ItemSalesRegistrationTest(ushort place, int itemStackCount, long sellPrice)
        {
            this.place = place;
            this.itemStackCount = itemStackCount;
            this.sellPrice = sellPrice;
        }

        // 프로퍼티
        public string Description // ICommand
        {
            get { return String.Format("NAuction.QA_ItemSalesRegistrationTest " + this.place + " " + this.itemStackCount + " " + this.sellPrice + ""); }
        }

        // 메서드
        public void Execute() // ICommand
        {
            // Takes the first match in the bag tree's enumeration order.
            Item selectItem = null;
            foreach (var pair in Static.Entity.User.Bag.ItemTree)
            {
                Item item = pair.Value;
                // Place 0 takes any item, 1 the first item whose Equip data is not Null, and 2 the
                // first whose Pet data is not Null. Any other value, say 3, matches nothing and
                // ends in the failure event.
                if (this.place == 0)
                {
                    selectItem = item;
                    break;
                }
                else if (this.place == 1 && !item.Base.Flyweight.Equip.Null)
                {
                    selectItem = item;
                    break;
                }
                else if (this.place == 2 && !item.Base.Flyweight.Pet.Null)
                {
                    selectItem = item;
                    break;
                }
            }

            // An empty bag also lands here, even with place 0.
            if (selectItem == null)
            {
                Logic.NEvent.Static.Base.OnFailure("NAuction.QA_ItemSalesRegistrationTest selectItem null " + this.place);
                return;
            }

            // The item number is cast to long to fit the registration command's parameter.
            ICommand command = new QA_ItemSalesRegistration(0, (long)selectItem.Base.ItemNo, this.itemStackCount, this.sellPrice);
            command.Execute();
        }
    }
}
