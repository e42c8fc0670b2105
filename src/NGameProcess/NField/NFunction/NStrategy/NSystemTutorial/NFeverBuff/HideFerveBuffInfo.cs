/*
 * Under key FeverBuff_HideInfo, unloads the fever buff UI through its loader and clears
 * field.FeverBuff, so ShowFerveBuffInfo's null check loads it anew next time.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial.NFeverBuff
{
    using NGameObject.NObject;
    using System;

    public class HideFerveBuffInfo : IStrategy
    {
        public string Type
        {
            get
            {
                return "FeverBuff_HideInfo";
            }
        }

        public void Execute(string args)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.FeverBuff>.Unload(field.FeverBuff);
            field.FeverBuff = null;
        }
    }
}
