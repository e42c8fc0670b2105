/*
 * Button handlers for the quick contents popup. Each content handler first requires the user's
 * Battler.IsEnable; otherwise it shows the CannotUseAutoMove notice and returns. It then sends
 * that content's open or info request, or opens its popup, and usually closes the quick contents
 * popup. Close only closes the popup and re-enables the menu when CheckMemory allows. MulungDojo
 * chooses between opening the dojo and loading a reward popup from a bool in Temp.Key, and
 * StarForceField also requires a multi-field world.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NFunction.QuickContentsPopup.Close();

            if (NFunction.NUI.Menu.CheckMemory())
                NFunction.NUI.Menu.Enable();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class DailyDungeon : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Logic.NPerform.NGame.NThemaDungeon.NDailyDungeon.QA_Open.Send();
            NFunction.QuickContentsPopup.Close();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class EliteDungeon : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            // The quick content new mark is cleared before the enable check, so it goes off even
            // when the move is refused.
            NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.QuickContent, false);

            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Logic.NPerform.NGame.NElite.CQ_OpenElite.Send();
            NFunction.QuickContentsPopup.Close();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class Expedition : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            // The expedition info request carries the version of the local ExpeditionContainer.
            Logic.NPerform.NGame.NExpedition.QA_Info.Send(Logic.NTable.NDynamic.Static.Instance.ExpeditionContainer.Version);
            NFunction.QuickContentsPopup.Close();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class MiniDungeon : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            // As in EliteDungeon, the new mark clears before the enable check.
            NFunction.NUI.Menu.SetNewMark(NGameObject.NControl.Menu.EType.QuickContent, false);

            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Logic.NPerform.NGame.NMiniDungeon.QA_Open.Send();
            NFunction.QuickContentsPopup.Close();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class MulungDojo : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            // Temp.Key must hold a boxed bool here, since the unboxing cast throws for any other
            // value, including null.
            bool isOpenReward = (bool)UIBase.NComponent.Static.Instance.Temp.Key;

            if (isOpenReward == false)
            {
                Logic.NPerform.NGame.NThemaDungeon.NMulungDojo.QA_Open.Send();
            }
            else
            {
                NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
                // Only one reward popup exists at a time. If one is already present, the handler
                // returns before sending the request and leaves the quick contents popup open.
                if (field.MurungRewardPopup != null) return;

                // The loader's result is stored in field.MurungRewardPopup, and
                // MurungRewardILoadComplete asserts that its argument is this same object.
                field.MurungRewardPopup = NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.MurungRewardPopup>.Load(
                MurungRewardILoadComplete);

                Logic.NPerform.NGame.NWeeklyRanking.QA_SelectMurungReward.Send();
            }

            NFunction.QuickContentsPopup.Close();
        }

        /// <summary>
        /// Load callback: it checks that the loaded control is the stored popup, enables its
        /// control, then attaches new Close and Accept handlers from the NMurungRewardPopup
        /// namespace.
        /// </summary>
        public static void MurungRewardILoadComplete(NGameObject.NObject.NField.NControl.MurungRewardPopup objectControl)
        {
            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;
            Swift.Infra.Trace.Assert((object)objectControl == (object)field.MurungRewardPopup);

            field.MurungRewardPopup.Control.Enable(true);

            field.MurungRewardPopup.Control.Close.Handler = new NHandler.NControl.NMurungRewardPopup.Close();
            field.MurungRewardPopup.Control.Accept.Handler = new NHandler.NControl.NMurungRewardPopup.Accept();

        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class NetPyramid : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Logic.NPerform.NGame.NThemaDungeon.NNetPyramid.QA_Open.Send();
            NFunction.QuickContentsPopup.Close();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class QuestDungeon : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            Logic.NPerform.NGame.NThemaDungeon.NQuestDungeon.QA_Open.Send();
            NFunction.QuickContentsPopup.Close();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuickContentsPopup
{
    public class StarForceField : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            if (!Logic.Static.Entity.User.Property.Battler.IsEnable)
            {
                NFunction.NUI.SystemMessage.Notify("CannotUseAutoMove");
                return;
            }

            // The warp popup opens only when the current world's Emigrater type is MultiField. Any
            // other type shows StarForceField_Enter_Not_Area and keeps the quick contents popup
            // open.
            if (Logic.Static.Entity.User.Property.World.Flyweight.Emigrater.eType != Logic.NTable.NFlyweight.NWorld.World.BinaryFlyweight.TEmigrater.EType.MultiField)
            {
                NFunction.NUI.SystemMessage.Notify("StarForceField_Enter_Not_Area");
                return;
            }

            NFunction.StarForceFieldWarpPopup.OpenPopup();
            NFunction.QuickContentsPopup.Close();
        }
    }
}
