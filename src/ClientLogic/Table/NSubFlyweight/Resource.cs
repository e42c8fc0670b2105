namespace ClientLogic.Table.NSubFlyweight
{
    /// <summary>
    /// Sub-row naming a resource, read under the prefix its owner gives.
    /// </summary>
    public class Resource : Swift.Infra.NFlyweight.SubFlyweight
    {
        public Swift.Infra.NFlyweight.Text Name;

        public Resource(string name, Swift.Infra.NFlyweight.AFlyweight flyweight)
            : base(name, flyweight)
        {
            Name = new Swift.Infra.NFlyweight.Text("Name", this);
        }
    }
}
