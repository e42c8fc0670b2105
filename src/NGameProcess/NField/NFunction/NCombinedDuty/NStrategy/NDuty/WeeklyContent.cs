/*
 * Strategy for the weekly-content tab of the combined duty popup. Show asks CombinedDuty to
 * rebuild its list for the WeeklyConent duty type. CheckReward reports whether any task in the
 * user's weekly-content tree has reached its passive count goal. Initialize, Release and Hide are
 * empty, and HideMenu always returns false.
 */
using NGameObject.NControl;

namespace NGameProcess.NField.NFunction.NCombinedDuty.NStrategy.NDuty
{
    public class WeeklyContent : IStrategy
    {
        public WeeklyContent()
        {
            
        }       
        
        public int EType { get { return (int)NGameObject.NControl.CombinedDutyPopup.DutyType.WeeklyConent; } }   
        public string TitleLanguageCode { get { return "주간 콘텐츠"; } }

        public void Initialize()
        {

        }        

        public void Release()
        {

        }         
        
        public void Show()
        {
            CombinedDuty.UpdateDutyList(NGameObject.NControl.CombinedDutyPopup.DutyType.WeeklyConent);
        }
        
        public void Hide() { }


        public bool CheckReward()
        {
            string childMenuKey = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.ECategory.CombinedDuty.ToString();
            var flyweight = ClientLogic.Table.NFlyweight.NMenuVisible.MenuVisible.Static.Instance.Container.SearchCode(childMenuKey);

            var duty = Logic.Static.Entity.User.Property.Duty;
            var enumerator = duty.WeeklyContentTaskTree.GetEnumerator();
            // The enumerator stops at the first qualifying task, and an empty tree returns false.
            while (enumerator.MoveNext())
            {
                var task = enumerator.Current.Value;
                // Qualifies when PassiveCount is at least Passive.Count: with a goal of 2, a count
                // of 1 is skipped and 2 returns true.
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
