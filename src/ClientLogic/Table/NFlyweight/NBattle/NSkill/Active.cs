using Swift.Infra.NFlyweight;

namespace ClientLogic.Table.NFlyweight.NBattle.NSkill
{
    /// <summary>
    /// Client part of a skill's active use: whether it can be used in a jump, and its states in
    /// order, each timed by an activator.
    /// </summary>
    public class Active : SubFlyweight
    {
        /// <summary>
        /// One state; the list ends at the first state without an order.
        /// </summary>
        public class StateElement : AElement
        {
            public Integer Order;
            public CodeRef<Activator.Flyweight> Activator;

            public StateElement()
            {
                Order = new Integer("Order", this);
                Activator = new CodeRef<Activator.Flyweight>("Activator", this);
                Activator.SetNullable();
            }
        }

        public Bool Jump;
        public Elements<StateElement> State;

        public Active(string name, AFlyweight flyweight) : base(name, flyweight)
        {
            Jump = new Bool("Jump", this);
            State = new Elements<StateElement>("State", this);
            Jump.SetDefault(false);
        }
    }
}
