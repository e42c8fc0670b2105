/*
 * Base for the tutorial states. It implements TutorialManager.IState and leaves every hook as an
 * empty virtual method, so a subclass overrides only what it needs and must supply IsActive and
 * IsComplete.
 */
using Page = ClientLogic.Table.NXml.Quest.Task.Page;
using Flyweight = Logic.NTable.NFlyweight.NStatic.TutorialSkip.Flyweight;

namespace NGameProcess.NField.NFunction.NTutorial
{
    public abstract class State : NGameObject.NObject.NField.TutorialManager.IState
    {
        public abstract bool IsActive();
        public abstract bool IsComplete();

        public virtual bool Build()
        {
            // Build fails by default, so a subclass that does not override it always reports
            // failure.
            return false;
        }

        public virtual void OnEntry()
        {
        }

        public virtual void OnExit()
        {
        }

        public virtual void OnUpdate()
        {
        }

        public virtual void OnWait()
        {
        }

        public virtual void OnSelectNext(Page page)
        {
        }

        public virtual void OnSelectRefuse(Page page)
        {
        }

        public virtual void OnSelectAccept(Page page)
        {
        }

        public virtual void OnSelectComplete(Page page)
        {
        }

        public virtual void OnSkipTutorial(Flyweight flyweight)
        {
        }

        public virtual void OnContactNPC()
        {
        }
    }
}
