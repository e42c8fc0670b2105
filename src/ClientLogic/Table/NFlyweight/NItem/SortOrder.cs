/*
 * Defines the client Sort table, where each row holds a code and an integer Order. After
 * validation, it checks that no two rows share an Order. The facade is created eagerly.
 */
using System.Collections.Generic;
using Swift.Infra.NSheet;
using Swift.Infra.NFlyweight;
using ClientLogic.Table.NFlyweight.NItem;

namespace ClientLogic.Table.NFlyweight.NItem
{
    public class SortOrder
	{
        [Flyweight ("Client.Sort")]
        public class Flyweight : AFlyweight
        {
            public Swift.Infra.NFlyweight.Code Code;
            public Swift.Infra.NFlyweight.Integer Order;
            
            public Flyweight()
            {
                Code = new Swift.Infra.NFlyweight.Code("Code", this);
                Order = new Swift.Infra.NFlyweight.Integer("Order", this);
            }
        }
        class Extend : IExtend
        {
            public Extend()
            {
            }

            public void OnAfterLoad(AFlyweight flyweight, Dictionary<string, string> row)
            {
            }

            public void OnAfterLink()
            {
            }

            public void OnAfterValidate()
            {
                // Keyed by the Order values seen so far. Unlike SetEffect, 0 is not exempt, so two
                // rows with Order 0 are also reported. Example: Orders 5, 2, 5 report 5 once, at
                // the third row.
                Dictionary<int, int> set = new Dictionary<int, int>();
                foreach (AFlyweight aflyweight in Static.Instance.Container)
                {
                    SortOrder.Flyweight afly = aflyweight as SortOrder.Flyweight;
                    int order = afly.Order.Value;
                    if (set.ContainsKey(order))
                    {
                        // The message carries only the duplicate Order value, not the row's Code.
                        global::Swift.Infra.NSheet.Static.Error.ValidateFail(string.Format("이미 존재하는 Order : {0}", order));
                    }
                    else
                    {
                        set.Add(order, order);
                    }
                }
            }
        }
        
        public class Static : Facade<Flyweight>
        {
            public Swift.Infra.NFlyweight.Register SortRegister = new Swift.Infra.NFlyweight.Register();
            
			/// <summary>
			/// Created by the static initializer; Instance returns this one object.
			/// </summary>
			private static Static instance = new Static();
			
			public static Static Instance
            {
                get
                {
					return Static.instance;
                }
            }
            
            public Static () : base (new Extend ())
			{
            }
        }
    }
}
