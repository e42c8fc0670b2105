/*
 * Reads the servant Count of a skill hit for the popup description strategy whose Type is
 * "HitCalculateServantCount". ServantCount walks the active states and hits that match the given
 * orders and takes Count from the servant data of the first matching hit. AddContents calls it for
 * the current skill only.
 */
using Logic.NTable.NFlyweight.NBattle.NSkill;

using NGameObject.NControl.NSkillPopup;

using System;

using UIBase.NComponent;
using UIBase.NComponent.NList;

using Table = ClientLogic.Table;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    class HitCalculateServantCount : IDescription
    {
        public HitCalculateServantCount()
        {
        }

        public string Type
        {
            get 
            {
                return "HitCalculateServantCount";
            }
        }

        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, 
            Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
        {
            int count = 0;
            bool getResult = ServantCount(flyweight, stateOrder, hitOrder, out count);
        }

        private bool ServantCount(Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, int stateOrder, int hitOrder, out int count)
        {
            count = 0;

            if (null == flyweight) return false;
            if (flyweight.Logic.Active.Null) return false;

            foreach (var stateElementIterator in flyweight.Logic.Active.State)
            {
                if (stateOrder != stateElementIterator.Order) continue;

                foreach (var hitElementIterator in stateElementIterator.Result.Hit)
                {
                    if (hitOrder != hitElementIterator.Order) continue;

                    // A matching hit without servant data fails the lookup; if nothing matches at
                    // all, the method still returns true with a count of 0.
                    if (null == hitElementIterator.Calculate.Servant) return false;
                    count = hitElementIterator.Calculate.Servant.Count;
                    break;
                }
            }

            return true;
        }
    }
}
