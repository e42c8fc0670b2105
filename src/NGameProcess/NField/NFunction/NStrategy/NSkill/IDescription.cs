/*
 * Declares a skill-description strategy whose implementations add content to a list view, given
 * the previous and current skill flyweights, a language code, order indices and a skill code.
 */
using System;

using UIBase.NComponent;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill
{
    interface IDescription : Swift.Infra.NFlyweight.IStrategy
    {
        void AddContents(CUIListNew listView, Boolean current, Boolean baseDesc, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight prevflyweight, ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight flyweight, String languageCode, Int32 stateOrder, Int32 hitOrder, Int32 subHitOrder, Int32 elementIndex, String skillCode);
    }
}
