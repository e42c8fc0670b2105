using Logic.NConfig;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Logic.NTable.NFlyweight.NBattle.NResult;

namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkill.NDescriptionPreProcess.NArea
{
    /// <summary>
    /// 데미지 범위 사각형 뒤
    /// </summary>
    internal class RectBack
    {
    }
}
