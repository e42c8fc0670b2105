/*
 * Declares a MonoBehaviour named SearchMenu with no fields or methods of its own.
 */
using UnityEngine;

namespace NGameObject.NControl.NUserList.NGuildGroup
{
    public class SearchMenu : MonoBehaviour
    {
    }
}
