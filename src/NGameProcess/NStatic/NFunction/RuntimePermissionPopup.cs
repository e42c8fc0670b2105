/*
 * Shows a blocking popup whose buttons quit the app or open settings. The popup is loaded from
 * Resources and placed under the UIMain object. Open turns off every enabled box collider under
 * UIMain except the popup's two buttons and records them; Close turns exactly those back on and
 * destroys the popup, so the two calls work as a pair.
 */
using UnityEngine;
using System.Collections.Generic;
using ClientLogic.Table.NFlyweight.NLanguage;
using NGameObject.NControl;
using NGameObject.NObject.NStatic.NControl;
using NGameProcess.NStatic.NHandler.NControl.NRuntimePermissionPopup;
using Swift.Infra;

#pragma warning disable CS1591


namespace NGameProcess.NStatic.NFunction
{
    public static class RuntimePermissionPopup
    {
        public static void Open()
        {
            GameObject popup = Resources.Load("UI/NObject/RuntimePermission/RuntimePermissionPopup") as GameObject;
            // The instance is kept in a static field so that Close can destroy it.
            gameObject = MonoBehaviour.Instantiate(popup) as GameObject;

            GameObject parent = GameObject.Find("UIMain");
            gameObject.transform.parent = parent.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.SetActive(true);

            NGameObject.NControl.RuntimePermissionPopup ctrl = gameObject.GetComponent<NGameObject.NControl.RuntimePermissionPopup>();
            if (null != ctrl)
            {
                ctrl.Enable(true);

                ctrl.ExitButton.Handler = new ApplicationQuit();
                ctrl.SettingButton.Handler = new Setting();

                string message = Language.Static.Instance.GetMessage("RuntimePermission_Desc");
                ctrl.Desc.SetText(message, false);

                ctrl.name = "RuntimePermission";

                // Only colliders that were enabled get recorded, so Close never turns on one that
                // was already off.
                disabledColliders = new List<Collider>();
                BoxCollider[] BoxColliderArray = parent.GetComponentsInChildren<BoxCollider>(true);
                foreach (BoxCollider boxCollider in BoxColliderArray)
                {
                    if (boxCollider.gameObject.GetInstanceID() == ctrl.ExitButton.gameObject.GetInstanceID())
                        continue;
                    if (boxCollider.gameObject.GetInstanceID() == ctrl.SettingButton.gameObject.GetInstanceID())
                        continue;
                    if (boxCollider.enabled)
                    {
                        disabledColliders.Add(boxCollider);
                        boxCollider.enabled = false;
                    }
                }
                // The loop skipped the two buttons, so their colliders are forced on here whatever
                // state the prefab left them in.
                ctrl.ExitButton.GetComponent<BoxCollider>().enabled = true;
                ctrl.SettingButton.GetComponent<BoxCollider>().enabled = true;
            }
        }

        /// <summary>
        /// Turns input back on for the recorded colliders first, then destroys the popup.
        /// </summary>
        public static void Close()
        {
            foreach (Collider collider in disabledColliders)
            {
                collider.enabled = true;
            }
            disabledColliders.Clear();
            disabledColliders = null;

            if (null != gameObject)
            {
                GameObject.Destroy(gameObject);
                gameObject = null;
            }
        }

        /// <summary>
        /// Popup instance created by Open; null when no popup is shown.
        /// </summary>
        static GameObject gameObject;
        /// <summary>
        /// Colliders that Open turned off; Close turns them back on and then drops the list.
        /// </summary>
        static List<Collider> disabledColliders;
    }
}
