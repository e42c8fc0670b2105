/*
 * Strategy for the daily-content tab of the combined duty popup. Show asks CombinedDuty to rebuild
 * its list for the DailyContent duty type, and CheckReward tells whether any daily-content task
 * has reached its passive count goal. Initialize, Release and Hide do nothing, and HideMenu always
 * returns false.
 */
using NGameObject.NControl;

namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NDuty
{
    public class DailyContent : IStrategy
    {
        public DailyContent()
        {
            
        }
        
        /// <summary>
        /// Exposed as an int cast of the popup's DutyType value.
        /// </summary>
        public int EType { get { return (int)NGameObject.NControl.CombinedDutyPopup.DutyType.DailyContent; } }   
        public string TitleLanguageCode { get { return "일일 콘텐츠"; } } 
        
        public void Initialize()
        {

        }        
        
        public void Release()
        {

        }         
        
        public void Show()
        {
            CombinedDuty.UpdateDutyList(NGameObject.NControl.CombinedDutyPopup.DutyType.DailyContent);
        }
        
        public void Hide() { }
        
        public bool CheckReward()
        {
            string childMenuKey = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.ECategory.CombinedDuty.ToString();
            var flyweight = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance.Container.SearchCode(childMenuKey);

            var duty = Logic.Static.Entity.User.Property.Duty;
            var enumerator = duty.DailyContentTaskTree.GetEnumerator();
            // Stops at the first qualifying task, so an empty tree yields false.
            while (enumerator.MoveNext())
            {
                var task = enumerator.Current.Value;
                // A task qualifies once PassiveCount is at least the table's Passive.Count: 3 of 5
                // is skipped, while 5 of 5 or 6 of 5 returns true.
                if (task.PassiveCount < task.TaskFlyweight.Passive.Count.Value)
                    continue;

                return true;
            }

            return false;
        }

        public bool HideMenu()
        {
            return false;
        }        
    }
}
