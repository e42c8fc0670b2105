/*
 * The tutorial strategy keyed "None": Execute ignores args and does nothing.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSystemTutorial
{

    //----------------------------------------------------------------------------------------
    public class None : IStrategy, Swift.Infra.NFlyweight.IStrategy
    //----------------------------------------------------------------------------------------
    {
        public string Type
        {
            get
            {
                return "None";
            }
        }
        public void Execute(string args)
        {
        }
    }
}
