/*
 * Drives one play session from the bag to the suit's pet tab. A console command grants a rental
 * pet (31700), the bag's equip flow places it in deck slot 0, and the pet tab's extend button
 * opens the period popup. Each tap by scene path is followed by a Play.Until poll on game state,
 * so no later tap runs before the state it needs exists. The deck's slot tree is captured once and
 * read again after each step, so the pet's end time can be compared before and after the
 * extension.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace AssemblyCSharp.Tests
{
    public class PetExtendPeriodTests
    {
        // The suit's pet tab's extend button opens the period popup of a rental deck pet, whose
        // period items are the LabelPeriod rows of its period type; OK with none picked shows the
        // game's message and sends nothing, OK with one extends the pet's period for its money.
        [Fact]
        public void ARentalPetsPeriodIsExtendedFromThePetTab()
        {
            Isolated.Run(typeof(PetExtendPeriodTests), nameof(Extend));
        }

        private static void Extend()
        {
            Play.Start(true);
            try
            {
                Play.EnterField("Hero1");
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                var deck = Logic.Static.Entity.User.PetDeck.SlotTree;
                Play.Tap("OptionMenu/Button");
                Play.Wait(30);
                Play.Tap("BtnOldOption");
                Play.Wait(30);
                Play.Tap("commandInputButton");
                Play.Type("Inventory Item 31700 1");
                // The bag is polled rather than trusting the command, so the run goes on only once
                // the granted item has arrived.
                Play.Until(() => Logic.Static.Entity.User.Bag.ItemTree.Values.Any(item => 31700 == item.Base.Flyweight.Index), "the rental pet given");
                Play.Key(KeyCode.Escape);
                Play.Wait(10);
                Play.Key(KeyCode.Escape);
                Play.Wait(20);

                Play.Tap("InvenMenu/Button");
                Play.Wait(30);
                Play.Tap("item index:5");
                Play.Wait(30);
                Play.Tap("Popup_Base/ButtonSet/BtnEquip/Button");
                Play.Wait(30);
                Play.Tap("Slot1/Button");
                // The period must be non-null as well, because the next lines read IsInfinite and
                // EndTime from it.
                Play.Until(() => deck.ContainsKey(0) && null != deck[0].item.Period, "the rental pet in the deck");
                Assert.False(deck[0].item.Period.IsInfinite);
                // This end time is the baseline: after the extension the new end time must lie
                // about seven days past it.
                DateTime rented = deck[0].item.Period.EndTime;

                Play.Tap("suit(Clone)/suit/Tab/PetTab");
                Play.Tap("ExtendTimeButton");
                Play.Until(() => null != GameObject.Find("PeriodList/ScrollView/Item(Clone)/Button"), "the period popup");
                Play.Tap("petextendperiodpopup(Clone)/OkButton");
                Play.Until(() => field.SystemMsg.Control.GetComponentsInChildren<NGameObject.NControl.NSystemMessage.MsgItem>()[0]._text.Label.text == "Choose a period to extend.", "the no period message");
                // Checked right after the message appears, which shows that a refused OK sent no
                // extend request.
                Assert.False(Play.ServerSaid("CQ_ExtendPeriodFromPetDeck"));

                Play.Tap("PeriodList/ScrollView/Item(Clone)/Button");
                Play.Tap("petextendperiodpopup(Clone)/OkButton");
                // 900 is the starting 1000 less the 100 charged, as the server line below states.
                // The 6.9-day floor accepts a seven-day extension without needing the exact
                // difference.
                Play.Until(() => 900 == Logic.Static.Entity.User.Bag.Money && (deck[0].item.Period.EndTime - rented).TotalDays >= 6.9, "the period extended");
                Assert.True(Play.ServerSaid("Hero1 extends pet 31700 of pet slot 0 by RentalWeek (7 days) for 100"));
                // The field's popup property is null once the extension has gone through, which
                // shows the popup closed.
                Assert.Null(field.PetExtendPeriodPopup);
            }
            finally
            {
                // Stop is in finally, so a failed assertion or a timed-out wait still ends the
                // session.
                Play.Stop();
            }
        }
    }
}
