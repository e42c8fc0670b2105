using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Logic.NFeature;
using Logic.NFeature.NResult;

namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// 토템
    /// </summary>
    internal class Totem
    {
    }
}
