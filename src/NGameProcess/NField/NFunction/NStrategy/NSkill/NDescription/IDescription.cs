/*
 * Skill description strategy contract that adds content for a CommonOption.Info into a CUIListNew
 * list view.
 */
using Swift.Infra.NFlyweight;
using UIBase.NComponent;

namespace NGameProcess.NField.NFunction.NStrategy.NSkill.NDescription
{
    internal interface IDescription : Swift.Infra.NFlyweight.IStrategy
    {
        void AddContents(CUIListNew listView, CommonOption.Info info);
    }
}
