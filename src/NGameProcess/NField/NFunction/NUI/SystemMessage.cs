using System.Collections;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NLanguage;
using UnityEngine;
using Flyweight = ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight;

namespace NGameProcess.NField.NFunction.NUI
{
    /// <summary>
    /// Static entry points that look up a system message code, localize it, format it and show it
    /// on the field's system message control.
    /// </summary>
    public static class SystemMessage
    {
        /// <summary>
        /// Returns false only when the code has no system message table entry; the localized text
        /// is fetched after that check, so a missing language entry still yields true with whatever
        /// GetMessage returns.
        /// </summary>
        static bool GetMessage(string systemMessageCode, out Flyweight messageType, out string message)
        {
            messageType = null;
            message = string.Empty;

            var container = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container;

            var message_in_system = container.Search(systemMessageCode) as ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight;
            if (message_in_system == null) return false;

            // The same code keys both the message table and the language table.
            message = Language.Static.Instance.GetMessage(systemMessageCode);

            // 값 할당
            messageType = message_in_system.MessageType.Flyweight;

            return true;
        }

        /// <summary>
        /// 시스템 메시지 내용으로 시스템 메시지 출력
        /// </summary>
        /// <param name="systemMessageCode">시스템 메시지 내용</param>
        public static void Notify(string systemMessageCode)
        {
            Flyweight messageType;
            string message;

            // An unknown code is dropped silently, nothing is shown.
            if (false == GetMessage(systemMessageCode, out messageType, out message))
            {
                return;
            }
            var communityField = NGameObject.NObject.Static.Instance.Field;

            // Only this overload and the text-plus-type overload guard against a missing field;
            // the formatting overloads read Field directly and need it to exist.
            if (null == communityField) return;

            communityField.SystemMsg.Control.Notify(messageType.PrefixIcon.Value, message, messageType.Color.Value);
        }

        /// <summary>
        /// 시스템 메시지 + 파라미터 형식의 시스템 메시지 출력
        /// </summary>
        /// <param name="systemMessageCode">시스템 메시지 내용</param>
        /// <param name="arg">파라미터</param>
        public static void Notify(string systemMessageCode, object[] arg)
        {
            Flyweight messageType;
            string message;

            if (false == GetMessage(systemMessageCode, out messageType, out message))
            {
                return;
            }

            // The localized text is the format string, so its placeholders must match the argument
            // count; string.Format throws FormatException when a placeholder index exceeds the
            // arguments given.
            message = string.Format(message, arg);

            var communityField = NGameObject.NObject.Static.Instance.Field;
            communityField.SystemMsg.Control.Notify(messageType.PrefixIcon.Value, message, messageType.Color.Value);
        }

        /// <summary>
        /// 시스템 메시지 + 파라미터 형식의 시스템 메시지 출력
        /// </summary>
        /// <param name="systemMessageCode">시스템 메시지 내용</param>
        /// <param name="arg0">파라미터</param>
        public static void Notify(string systemMessageCode, object arg0)
        {
            Flyweight messageType;
            string message;

            if (false == GetMessage(systemMessageCode, out messageType, out message))
            {
                return;
            }

            message = string.Format(message, arg0);

            var communityField = NGameObject.NObject.Static.Instance.Field;
            communityField.SystemMsg.Control.Notify(messageType.PrefixIcon.Value, message, messageType.Color.Value);
        }

        /// <summary>
        /// 시스템 메시지 + 파라미터 형식의 시스템 메시지 출력
        /// </summary>
        /// <param name="systemMessageCode">시스템 메시지 내용</param>
        /// <param name="arg0">첫 번째 파라미터</param>
        /// <param name="arg1">두 번째 파라미터</param>
        public static void Notify(string systemMessageCode, object arg0, object arg1)
        {
            Flyweight messageType;
            string message;

            if (false == GetMessage(systemMessageCode, out messageType, out message))
            {
                return;
            }

            message = string.Format(message, arg0, arg1);

            var communityField = NGameObject.NObject.Static.Instance.Field;
            communityField.SystemMsg.Control.Notify(messageType.PrefixIcon.Value, message, messageType.Color.Value);
        }

        /// <summary>
        /// The coroutine runs on the system message control, so the delayed notice is lost if that
        /// control's GameObject is disabled or destroyed before the delay ends. The int delay
        /// becomes a float for WaitForSeconds.
        /// </summary>
        public static void Notify(string systemMessageCode, object arg0, object arg1, int delayTimeSecond)
        {
            NGameObject.NObject.Static.Instance.Field.SystemMsg.Control.StartCoroutine(DelayNotify(systemMessageCode, arg0, arg1, delayTimeSecond));
        }

        private static IEnumerator DelayNotify(string systemMessageCode, object arg0, object arg1, float delayTimeSecond)
        {
            // WaitForSeconds follows scaled time, so a time scale of zero holds the notice back.
            yield return new WaitForSeconds(delayTimeSecond);
            // Message lookup and formatting happen after the wait, not when the call is made.
            Notify(systemMessageCode, arg0, arg1);
        }
        /// <summary>
        /// 시스템 메시지 + 파라미터 형식의 시스템 메시지 출력
        /// </summary>
        /// <param name="systemMessageCode">시스템 메시지 내용</param>
        /// <param name="arg0">첫 번째 파라미터</param>
        /// <param name="arg1">두 번째 파라미터</param>
        /// <param name="arg2">세 번째 파라미터</param>
        public static void Notify(string systemMessageCode, object arg0, object arg1, object arg2)
        {
            Flyweight messageType;
            string message;

            if (false == GetMessage(systemMessageCode, out messageType, out message))
            {
                return;
            }

            message = string.Format(message, arg0, arg1, arg2);

            var communityField = NGameObject.NObject.Static.Instance.Field;
            communityField.SystemMsg.Control.Notify(messageType.PrefixIcon.Value, message, messageType.Color.Value);
        }

        /// <summary>
        /// 시스템 메시지 + 파라미터 형식의 시스템 메시지 출력
        /// </summary>
        /// <param name="systemMessageCode">시스템 메시지 내용</param>
        /// <param name="arg0">첫 번째 파라미터</param>
        /// <param name="arg1">두 번째 파라미터</param>
        /// <param name="arg2">세 번째 파라미터</param>
        /// <param name="arg3">네 번째 파라미터</param>
        public static void Notify(string systemMessageCode, object arg0, object arg1, object arg2, object arg3)
        {
            Flyweight messageType;
            string message;

            if (false == GetMessage(systemMessageCode, out messageType, out message))
            {
                return;
            }

            message = string.Format(message, arg0, arg1, arg2, arg3);

            var communityField = NGameObject.NObject.Static.Instance.Field;
            communityField.SystemMsg.Control.Notify(messageType.PrefixIcon.Value, message, messageType.Color.Value);
        }

        /// <summary>
        /// 시스템 메시지 출력
        /// </summary>
        /// <param name="text">출력할 문자열</param>
        /// <param name="type">아이콘 등</param>
        public static bool Notify(string text, Flyweight type)
        {
            NGameObject.NObject.Field communityField = NGameObject.NObject.Static.Instance.Field;

            if (null == communityField) return false;

            if (null == communityField.SystemMsg.Control) return false;

            return communityField.SystemMsg.Control.Notify(type.PrefixIcon.Value, text, type.Color.Value);
        }
    }
}
