using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Logic.NFeature;
using Logic.NTable.NSubFlyweight;
using Logic.NFeature.NResult;

namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// 회복(마나, 체력)
    /// </summary>
    internal class Recovery
    {
    }
}
