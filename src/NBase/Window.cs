/*
 * Bundles a scene window's form, keyboard and manager registry. TProxy.Regist initializes each
 * manager and stores it by name. It also adds the manager to every updater list whose interface
 * the manager implements. Updater then walks those lists in registration order for each stage.
 */
namespace NBase
{
    using ClientLogic;
    using NBase.NObject;
    using System.Collections.Generic;

    public class Window
    {
        private Form form = new Form();
        private Keyboard keyboard = new Keyboard();
        public TProxy Proxy = new TProxy();

        public Form Form
        {
            get
            {
                return form;
            }
        }

        public Keyboard Keyboard
        {
            get
            {
                return keyboard;
            }
        }

        /// <summary>
        /// Only the form is released here. Managers and the updater lists in Proxy are left as they
        /// are.
        /// </summary>
        public void OnRelease()
        {
            form.OnRelease();
        }

        public class TProxy
        {
            private Dictionary<string, IManager> managerTree = new Dictionary<string, IManager>();
            private List<IManagerUpdater> clientUpdaterList = new List<IManagerUpdater>();
            private List<IManagerFixedUpdater> fixedUpdaterList = new List<IManagerFixedUpdater>();
            private List<IManagerLateUpdater> lateUpdaterList = new List<IManagerLateUpdater>();

            public List<IManagerUpdater> ClientUpdaterList
            {
                get
                {
                    return clientUpdaterList;
                }
            }

            public List<IManagerFixedUpdater> FixedUpdaterList
            {
                get
                {
                    return fixedUpdaterList;
                }
            }

            public List<IManagerLateUpdater> LateUpdaterList
            {
                get
                {
                    return lateUpdaterList;
                }
            }

            /// <summary>
            /// The key is typeof(T).Name, so a manager is found only if it was registered under
            /// exactly its type's short name. A manager registered under any other name returns
            /// null.
            /// </summary>
            public T GetManager<T>() where T: IManager
            {
                return (this.managerTree.ContainsKey(typeof(T).Name) ? (this.managerTree[typeof(T).Name] as T) : null);
            }

            public void Regist(IManager manager, string name)
            {
                // Initialize runs before the name is added. With a duplicate name, the manager is
                // still initialized, then Dictionary.Add throws ArgumentException and the manager
                // joins no list.
                manager.Initialize();
                this.managerTree.Add(name, manager);
                // A manager that implements several updater interfaces is added to each matching
                // list.
                IManagerUpdater updater = manager as IManagerUpdater;
                if (updater != null)
                {
                    this.clientUpdaterList.Add(updater);
                }
                IManagerFixedUpdater fixedUpdater = manager as IManagerFixedUpdater;
                if (fixedUpdater != null)
                {
                    this.fixedUpdaterList.Add(fixedUpdater);
                }
                IManagerLateUpdater lateUpdater = manager as IManagerLateUpdater;
                if (lateUpdater != null)
                {
                    this.lateUpdaterList.Add(lateUpdater);
                }
            }
        }
    }
}
