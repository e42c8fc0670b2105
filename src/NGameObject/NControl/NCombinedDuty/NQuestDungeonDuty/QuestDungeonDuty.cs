/*
 * Declares no members; its only behaviour is what it inherits from MonoBehaviour.
 */
using UnityEngine;

namespace NGameObject.NControl.NCombinedDuty.NQuestDungeonDuty
{
    public class QuestDungeonDuty : MonoBehaviour
    {
    }
}
