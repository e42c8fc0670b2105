using NGameObject.NObject;
using NGameObject.NObject.NField;
using NGameObject.NObject.NField.NSkillPreProcessor;
using Logic.NFeature;
using Logic.NTable.NSubFlyweight;
using Logic.NFeature.NResult;

namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkillPreProcess.NHit.NCalculater
{
    /// <summary>
    /// 디렉터 소환
    /// </summary>
    internal class DirectorSummon
    {
    }
}
