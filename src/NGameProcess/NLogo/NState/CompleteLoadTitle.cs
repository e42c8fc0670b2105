/*
 * Logo state that waits for an active logo sprite animation to finish, then starts the title
 * process and returns null so the updater clears the logo state.
 */
namespace NGameProcess.NLogo.NState
{
    public class CompleteLoadTitle : NGameObject.NObject.Logo.IState
    {
        public CompleteLoadTitle()
        {
        }

        #region NGameObject.NObject.Logo.IState 멤버

        public bool CanSkip
        {
            get { return true; }
        }

        public void OnEntry()
        {
        }

        public NGameObject.NObject.Logo.IState OnUpdate()
        {
            var imageLogo = NGameObject.NObject.Static.Instance.Logo.LogoControl.Control;

            // An inactive animation counts as done, so the title starts at once.
            if (true == imageLogo.SpriteAnim.gameObject.activeInHierarchy
                && false == imageLogo.SpriteAnim.IsFinished)
            {
                return this;
            }

            NGameProcess.NTitle.Facade.Start();

            return null;
        }

        #endregion
    }
}
