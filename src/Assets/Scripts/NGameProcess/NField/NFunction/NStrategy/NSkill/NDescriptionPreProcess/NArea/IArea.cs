using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField;
using Logic.NTable.NFlyweight.NBattle.NResult;

namespace Assets.Scripts.NGameProcess.NField.NFunction.NStrategy.NSkill.NDescriptionPreProcess.NArea
{
    /// <summary>
    /// 데미지 범위 인터페이스
    /// </summary>
    internal class IArea
    {
    }
}
