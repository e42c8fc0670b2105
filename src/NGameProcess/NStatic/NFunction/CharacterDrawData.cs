using System.Collections.Generic;
using DrawData = NGameObject.NObject.NStatic.CharacterDrawData;
using ItemFlyweight = Logic.NTable.NFlyweight.NItem.Item.BinaryFlyweight;

namespace NGameProcess.NStatic.NFunction
{
    /// <summary>
    /// Fills a draw data with a character's look: job, gender, customizing, and the shown suit
    /// items by their parts.
    /// </summary>
    public static class CharacterDrawData
    {
        public static void Update(DrawData drawData, Logic.NFeature.NProperty.Player player, List<ItemFlyweight> viewList)
        {
            drawData.JobFlyweight = player.Job;
            drawData.GenderFlyweight = player.Gender;
            drawData.BodyFlyweight = player.Body;
            drawData.EarFlyweight = player.Ear;
            drawData.FaceFlyweight = player.Face;
            drawData.HairFlyweight = player.Hair;
            drawData.HairColorFlyweight = player.HairColor;
            drawData.LensColorFlyweight = player.LensColor;

            drawData.DicSuit.Clear();
            foreach (ItemFlyweight item in viewList)
            {
                List<ItemFlyweight> list;
                if (false == drawData.DicSuit.TryGetValue(item.Equip.Parts, out list))
                {
                    list = new List<ItemFlyweight>();
                    drawData.DicSuit.Add(item.Equip.Parts, list);
                }
                list.Add(item);
            }
        }

        /// <summary>
        /// The agent's look as it is seen: a fake (shown-over) suit when it has one, else its suit.
        /// </summary>
        public static void Update(DrawData drawData, Logic.NFeature.IAgent agent)
        {
            var viewList = new List<ItemFlyweight>();
            var suit = agent.Property.Suit;
            foreach (var view in (0 < suit.FakeViewList.Count) ? suit.FakeViewList : suit.ViewList)
            {
                viewList.Add(view.Item.Base.Flyweight);
            }
            Update(drawData, agent.Property.Player, viewList);
        }
    }
}
