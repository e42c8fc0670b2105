/*
 * Button handlers for the quest dialog. Most read a TalkContext from the shared
 * UIBase.NComponent.Static.Instance.Temp.Key slot and return early when field.QuestDialog is null.
 * Accept, Complete and Refuse either build the page chained under the current page's Task branch
 * or close the dialog; Accept and Complete then send one quest request chosen by the task's active
 * strategy. Accept, Complete, Refuse and Next each end by passing the current page to a matching
 * NFunction.Tutorial hook. SelectQuest opens a talk for a task, and SelectReturn reopens the
 * dialog for its owner agent.
 */
namespace NGameProcess.NField.NHandler.NControl.NQuestDialog
{
    public class Close : NBase.NObject.IHandler
    {
        public void OnDown() { }
        public void OnLongDown() { }
        public void OnHover() { }

        public void OnUp()
        {
            NFunction.QuestDialog.Close();
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestDialog
{
    public class SelectAccept : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            // Temp.Key is a shared slot, and this handler expects a TalkContext in it; the as cast
            // gives null for any other type.
            NFunction.QuestDialog.TalkContext buttonContext = UIBase.NComponent.Static.Instance.Temp.Key as NFunction.QuestDialog.TalkContext;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestDialog == null) return;

            // Effect entry 16 is looked up in the client effect table. When it exists, it is
            // played on the player's agent at the current server tick, facing the agent's look
            // direction; a missing entry just skips the effect.
            ClientLogic.Table.NFlyweight.NEffect.Effect.BinaryFlyweight effect_binary = ClientLogic.Table.NFlyweight.NEffect.Effect.Static.Instance.BinaryContainer.SearchIndex(16);

            NGameObject.NObject.NField.Agent PC_Agent = NGameObject.NObject.Static.Instance.Field.PC;

            if (effect_binary != null)
                NFunction.EffectNew.NormalAgentLoad(Logic.Static.Entity.ServerTick, effect_binary, PC_Agent, PC_Agent.ActionNew.LookDirection, false, false);

            // 현재 퀘스트의 네비게이션을 재실행시킨다.
            field.QuestNavigation.Play(buttonContext.TaskFlyweight, false);

            // 할말이 남아있다면, 다음 대사를 수행한다.
            if (buttonContext.CurrentPage.Task.Accept != null)
                NFunction.QuestDialog.BuildTalk(buttonContext.TaskFlyweight, buttonContext.CurrentPage.Task.Accept);

            // 할말을 종료시킨다.
            else
                NFunction.QuestDialog.Close();

            // The task's Active.Type acts as the strategy that picks the server request. The
            // checks run in a fixed priority of self, then remote, then talk with the owner agent,
            // so at most one request is sent.
            NFunction.NStrategy.NQuest.NActive.IStrategy activeStrategy = buttonContext.TaskFlyweight.Active.Type as NFunction.NStrategy.NQuest.NActive.IStrategy;

            // Each request identifies the task by its quest index and its SubIndex cast to byte.
            if (activeStrategy.CanSelf(buttonContext.TaskFlyweight))
                Logic.NPerform.NGame.NQuest.CQ_Self.Send(buttonContext.TaskFlyweight.Quest.QuestIndex, (byte)buttonContext.TaskFlyweight.SubIndex);
            else if (activeStrategy.CanRemote(buttonContext.TaskFlyweight))
                Logic.NPerform.NGame.NQuest.CQ_Remote.Send(buttonContext.TaskFlyweight.Quest.QuestIndex, (byte)buttonContext.TaskFlyweight.SubIndex);
            else if (buttonContext.OwnerAgent.Property.Dummy != null)
            {
                // CanTalk receives the owner's dummy flyweight together with the task. Owners
                // without a Dummy skip this branch, so no request is sent for them.
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight ownerBinary = buttonContext.OwnerAgent.Property.Dummy.Flyweight;

                if (activeStrategy.CanTalk(buttonContext.TaskFlyweight, ownerBinary))
                    Logic.NPerform.NGame.NQuest.CQ_Talk.Send(buttonContext.OwnerAgent.Handle, buttonContext.TaskFlyweight.Quest.QuestIndex, (byte)buttonContext.TaskFlyweight.SubIndex);
            }

            // Tutorial : 초보자 가이드의 경우 퀘스트 수락을 튜토리얼 카운트로 이용.
            NFunction.Tutorial.OnSelectAccept(buttonContext.CurrentPage);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestDialog
{
    public class SelectComplete : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NFunction.QuestDialog.TalkContext buttonContext = UIBase.NComponent.Static.Instance.Temp.Key as NFunction.QuestDialog.TalkContext;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            // Unlike SelectAccept, the Reward page or Close runs before navigation and before the
            // server request.
            if (field.QuestDialog == null) return;

            // 할말이 남아있다면, 다음 대사를 수행한다.
            if (buttonContext.CurrentPage.Task.Reward != null)
                NFunction.QuestDialog.BuildTalk(buttonContext.TaskFlyweight, buttonContext.CurrentPage.Task.Reward);

            // 할말을 종료시킨다.
            else
                NFunction.QuestDialog.Close();

            // Navigation is replayed here only when the task has a NextTask, whereas SelectAccept
            // replays it every time.
            if (buttonContext.TaskFlyweight.NextTask != null)
                field.QuestNavigation.Play(buttonContext.TaskFlyweight, false);

            // Same self, remote, talk priority as in SelectAccept, again sending at most one
            // request.
            NFunction.NStrategy.NQuest.NActive.IStrategy activeStrategy = buttonContext.TaskFlyweight.Active.Type as NFunction.NStrategy.NQuest.NActive.IStrategy;
            if (activeStrategy.CanSelf(buttonContext.TaskFlyweight))
                Logic.NPerform.NGame.NQuest.CQ_Self.Send(buttonContext.TaskFlyweight.Quest.QuestIndex, (byte)buttonContext.TaskFlyweight.SubIndex);
            else if (activeStrategy.CanRemote(buttonContext.TaskFlyweight))
                Logic.NPerform.NGame.NQuest.CQ_Remote.Send(buttonContext.TaskFlyweight.Quest.QuestIndex, (byte)buttonContext.TaskFlyweight.SubIndex);
            else if (buttonContext.OwnerAgent.Property.Dummy != null)
            {
                Logic.NTable.NFlyweight.NDummy.Dummy.BinaryFlyweight ownerBinary = buttonContext.OwnerAgent.Property.Dummy.Flyweight;

                if (activeStrategy.CanTalk(buttonContext.TaskFlyweight, ownerBinary))
                    Logic.NPerform.NGame.NQuest.CQ_Talk.Send(buttonContext.OwnerAgent.Handle, buttonContext.TaskFlyweight.Quest.QuestIndex, (byte)buttonContext.TaskFlyweight.SubIndex);
            }

            // Tutorial : 초보자 가이드의 경우 퀘스트 완료를 튜토리얼 카운트로 이용.
            NFunction.Tutorial.OnSelectComplete(buttonContext.CurrentPage);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestDialog
{
    public class SelectNext : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            NFunction.QuestDialog.TalkContext buttonContext = UIBase.NComponent.Static.Instance.Temp.Key as NFunction.QuestDialog.TalkContext;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestDialog == null) return;
            // On a page with no Next the button does nothing, and the tutorial hook is not called
            // either.
            if (buttonContext.CurrentPage.Next == null) return;

            //초보자 퀘스트와 퀘스트 가이드를 퀘스트 테이블에 의존하도록 수정하면서 마지막 페이지에서 다음 페이지를 두번 누르게 될경우 넘어가지 못하는 문제가 생김
            //퀘스트 자동 진행일 경우에 예외처리
            bool isAutoQuestNavigation = Logic.Static.Entity.User.Property.Battler.Option.GetBoolean(
                Logic.NTable.NSubFlyweight.Option.Type.EBoolean.AutoQuestNavigation);
            // With the auto quest navigation option on, the dialog follows Next links to the final
            // page. For pages A→B→C→D with A current, D is shown; otherwise only one page is
            // advanced.
            if (isAutoQuestNavigation)
            {
                ClientLogic.Table.NXml.Quest.Task.Page endpage = buttonContext.CurrentPage.Next;
                while (endpage.Next != null)
                {
                    endpage = endpage.Next;
                }
                // The tutorial hook still receives the page that was current before the jump, not
                // the page now shown.
                NFunction.QuestDialog.BuildTalk(buttonContext.TaskFlyweight, endpage);

                // Tutorial : 초보자 가이드 다음 선택
                NFunction.Tutorial.OnSelectNext(buttonContext.CurrentPage);

                return;
            }

            NFunction.QuestDialog.BuildTalk(buttonContext.TaskFlyweight, buttonContext.CurrentPage.Next);

            // Tutorial : 초보자 가이드 다음 선택
            NFunction.Tutorial.OnSelectNext(buttonContext.CurrentPage);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestDialog
{
    public class SelectQuest : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            // For this button Temp.Key holds a task flyweight instead of a TalkContext, and
            // OpenTalkSet builds the talk from it.
            Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight questFlyweight = UIBase.NComponent.Static.Instance.Temp.Key as Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestDialog == null) return;

            NFunction.QuestDialog.OpenTalkSet(questFlyweight);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestDialog
{
    public class SelectRefuse : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            // Refuse sends no server request; it only shows the Refuse branch page or closes the
            // dialog, then notifies the tutorial.
            NFunction.QuestDialog.TalkContext buttonContext = UIBase.NComponent.Static.Instance.Temp.Key as NFunction.QuestDialog.TalkContext;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestDialog == null) return;

            // 할말이 남아있다면, 다음 대사를 수행한다.
            if (buttonContext.CurrentPage.Task.Refuse != null)
                NFunction.QuestDialog.BuildTalk(buttonContext.TaskFlyweight, buttonContext.CurrentPage.Task.Refuse);

            // 할말을 종료시킨다.
            else
                NFunction.QuestDialog.Close();

            // Tutorial : 초보자 가이드 퀘스트 거부
            NFunction.Tutorial.OnSelectRefuse(buttonContext.CurrentPage);
        }
    }
}

namespace NGameProcess.NField.NHandler.NControl.NQuestDialog
{
    public class SelectReturn : NBase.NObject.IHandler
    {
        public void OnDown() {}
        public void OnLongDown() {}
        public void OnHover() {}

        public void OnUp()
        {
            if (NGameObject.NObject.Static.Instance.Field.QuestDialog == null) return;

            NGameObject.NObject.Field field = NGameObject.NObject.Static.Instance.Field;

            if (field.QuestDialog == null) return;
            // Without an owner agent there is nothing to reopen. Otherwise the dialog is reopened
            // for the agent it was showing, with true as Open's second argument.
            if (field.QuestDialog.OwnerAgent == null) return;

            NFunction.QuestDialog.Open(field.QuestDialog.OwnerAgent, true);
        }
    }
}
