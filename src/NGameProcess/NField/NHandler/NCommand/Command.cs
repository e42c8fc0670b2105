/*
 * A UI button handler that, when released, wraps its stored string in a CQ_Command and executes
 * it. Press, long press and hover do nothing, and the string is fixed at construction.
 */
using UnityEngine;
using System;
using NGameProcess.NField.NFunction;
using Logic.NPerform;
using Logic.NPerform.NGame.NDevelop;

namespace NGameProcess.NField.NHandler.NCommand
{
    /// <summary>
    /// Command UI 버튼 전용
    /// data 값을 command 명령어로 보냄
    /// </summary>
    public class Command : NBase.NObject.IHandler
    {
        private String data = String.Empty;

        // Class Constructor
        public Command(String data)
        {
            this.data = data;
        }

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
            ICommand commandRequest = new CQ_Command( data );
            commandRequest.Execute();
        }
    }
}
