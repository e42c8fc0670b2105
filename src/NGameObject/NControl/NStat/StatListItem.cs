namespace NGameObject.NControl.NStat
{
    /// <summary>
    /// The one row of the stat screen's list, holding every group of option values.
    /// </summary>
    public class StatListItem : UIBase.NObject.NList.UIListItem
    {
        public NProperty.AttackType AttackType;
        public NProperty.DefenseType DefenseType;
        public NProperty.SuccessFail SuccessFail;
        public NProperty.ResourceType ResourceType;
        public NProperty.EtcType EtcType;
        public NProperty.GainType GainType;
        public NProperty.Starforce Starforce;
    }
}
