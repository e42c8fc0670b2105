/*
 * Holds one shared, eagerly created set of settings loaders and hands an XML element to the loader
 * whose class name equals the element name.
 */
namespace ClientLogic.NXml.NCharacter.NSetting
{
    using System;
    using System.Collections.Generic;
    using System.Xml;
    using UnityEngine;

    public class Static
    {
        List<ILoader> list;

        public Static()
        {
            this.list = new List<ILoader>();
            this.list.Add(new Dependency());
            this.list.Add(new Skin());
            this.list.Add(new Face());
        }

        private static Static instance = new Static();

        public static Static Instance
        {
            get
            {
                return instance;
            }
        }

        public void LoadProperty(XmlNode xmlNode)
        {
            foreach (ILoader loader in this.list)
            {
                // The match uses the runtime type name, so an element named Skin goes to the Skin
                // loader. Only the first match runs, and an element with no match is ignored.
                if (!loader.GetType().Name.Equals(xmlNode.Name))
                {
                    continue;
                }

                loader.Execute(xmlNode);
                break;
            }
        }
    }
}
