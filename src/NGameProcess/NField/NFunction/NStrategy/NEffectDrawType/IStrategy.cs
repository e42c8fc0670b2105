/*
 * Effect drawing strategy contract: both methods add a visual element from an effect
 * BinaryFlyweight with a shared Context, and the UI variant also takes a root GameObject.
 */
using Swift.Infra.NFlyweight;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight;
using NGameObject.NObject.NField.NEffect.NCommon;
using UnityEngine;

namespace NGameProcess.NField.NFunction.NStrategy.NEffectDrawType
{
    internal interface IStrategy : Swift.Infra.NFlyweight.IStrategy
    {
        void AddVisual(BinaryFlyweight.VisualElement flyweight, Context context);

        void AddVisualUI(GameObject rootObject, BinaryFlyweight.VisualElement flyweight, Context context);
    }
}
