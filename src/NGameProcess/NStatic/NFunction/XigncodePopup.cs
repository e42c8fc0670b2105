/*
 * Shows an error popup for a code passed in, loaded from Resources and parented to UIMain, with
 * buttons that quit the app or open support. The code is kept in a public static field and is also
 * used as the popup's name. GetMessageCode maps the code to a language message key, and that
 * message becomes the description. While the popup is shown, every box collider under UIMain
 * except the two buttons is turned off, leaving them as the only input.
 */
using UnityEngine;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NControl;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NHandler.NControl.NXigncodePopup;
using Swift.Infra;

#pragma warning disable CS1591


namespace NGameProcess.NStatic.NFunction
{
    public static class XigncodePopup
    {
        /// <summary>
        /// Last code passed to Open.
        /// </summary>
        public static string errorCode;

        public static void Open(string code)
        {
            errorCode = code;

            GameObject popup = Resources.Load("UI/NObject/XignCode/XigncodePopup") as GameObject;
            GameObject gameObject = MonoBehaviour.Instantiate(popup) as GameObject;

            GameObject parent = GameObject.Find("UIMain");
            gameObject.transform.parent = parent.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.SetActive(true);
            NGameObject.NControl.XigncodePopup ctrl = gameObject.GetComponent<NGameObject.NControl.XigncodePopup>();
            if (null != ctrl)
            {
                ctrl.Enable(true);

                ctrl.ConfirmButton.Handler = new ApplicationQuit();
                ctrl.SupportButton.Handler = new Support();

                // An unknown code still gets a message, through the Unknown key.
                string option = GetMessageCode(code);
                string message = Language.Static.Instance.GetMessage(option);
                ctrl.Desc.SetText(message, false);

                ctrl.name = code;

                // Every collider is turned off whatever its earlier state, and none of them are
                // recorded.
                BoxCollider[] BoxColliderArray = parent.GetComponentsInChildren<BoxCollider>(true);
                foreach (BoxCollider boxCollider in BoxColliderArray)
                {
                    if (boxCollider.gameObject.GetInstanceID() == ctrl.ConfirmButton.gameObject.GetInstanceID())
                        continue;
                    if (boxCollider.gameObject.GetInstanceID() == ctrl.SupportButton.gameObject.GetInstanceID())
                        continue;
                    boxCollider.enabled = false;
                }
                ctrl.ConfirmButton.GetComponent<BoxCollider>().enabled = true;
                ctrl.SupportButton.GetComponent<BoxCollider>().enabled = true;
            }
        }

        /// <summary>
        /// Accepts each listed code with or without a "0x" prefix and maps both forms to the same
        /// key; for example, "0xE0191015" and "E0191015" both give "UIXigncode_E0191015".
        /// </summary>
        static string GetMessageCode(string code)
        {
            string ret = string.Empty;
            switch (code)
            {
                case "0xE0191015":
                case "E0191015":
                    ret = "UIXigncode_E0191015";
                    break;
                case "0xE0191016":
                case "E0191016":
                    ret = "UIXigncode_E0191016";
                    break;
                case "0xE0191017":
                case "E0191017":
                    ret = "UIXigncode_E0191017";
                    break;
                case "0xE0191018":
                case "E0191018":
                    ret = "UIXigncode_E0191018";
                    break;
                case "0xE0191019":
                case "E0191019":
                    ret = "UIXigncode_E0191019";
                    break;
                case "0xE019100B":
                case "E019100B":
                    ret = "UIXigncode_E019100B";
                    break;
                case "0xE019100E":
                case "E019100E":
                    ret = "UIXigncode_E019100E";
                    break;
                default:
                    // An unlisted code is thrown and caught at once so the logged exception
                    // carries a stack trace; the method then falls back to the Unknown key.
                    try
                    {
                        throw new System.Exception("Xigncode un-expected code : " + code);
                    }
                    catch (System.Exception e)
                    {
                        Crittercism.LogHandledException(e);
                    }

                    ret = "UIXigncode_Unknown";
                    break;
            }

            return ret;
        }
    }
}
