/*
 * MonoBehaviour whose Initialize method takes no arguments and does nothing.
 */
using NGameObject.NObject.NField.NHud;
using NGameProcess.NField.NHandler.NControl;
using UnityEngine;

namespace NGameObject.NObject.NField.NHud
{
    public class SelectBox : MonoBehaviour
    {
        public void Initialize()
        {
        }
    }
}
