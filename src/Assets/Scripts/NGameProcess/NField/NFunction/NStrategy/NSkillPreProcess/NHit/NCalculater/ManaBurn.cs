using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Logic.NFeature;
using Logic.NTable.NSubFlyweight;
using Logic.NFeature.NResult;

namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// 마나 번
    /// </summary>
    internal class ManaBurn
    {
    }
}
