/*
 * Storage confirm handler; OnDown, OnLongDown, OnHover and OnUp all have empty bodies, so pressing
 * or releasing it changes nothing.
 */
using Logic.NFeature;
using NBase.NObject;
using Swift.Infra;
using UnityEngine;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl.NCommon;

namespace NGameProcess.NField.NHandler.NControl.NTransactionSetStorage
{
    public class Confirm : IHandler
    {
        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
           
        }
    }
}
