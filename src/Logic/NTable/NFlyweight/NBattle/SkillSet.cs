/*
 * Defines the SkillSet table, where each row has a code and a list of skill elements. After a row
 * loads, Extend.OnAfterLoad turns each element's UISort text into a page index. OnBinaryAfterLink
 * then walks every skill set in the container. It stamps each element's layer onto every link of
 * that skill's binary chain, and it groups the elements by layer in layerTree. That pass needs the
 * Skill and SkillLayer data to be loaded, since both are reached through lookups.
 */
using UnityEngine;
using Swift.Infra.NFlyweight;
using Swift.Infra.IO;
using Infra = Swift.Infra;

namespace Logic.NTable.NFlyweight.NBattle
{
    public class SkillSet
    {
        [Flyweight("SkillSet")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Elements<SkillElement> Skill;
            /// <summary>
            /// Groups a set's elements by their SkillLayer, keyed by the layer flyweight instance.
            /// It is filled only by OnBinaryAfterLink.
            /// </summary>
            public System.Collections.Generic.Dictionary<NSkill.SkillLayer.Flyweight,
                System.Collections.Generic.List<SkillElement>> layerTree;

            public Flyweight()
            {
                Code = new Code("Code", this);
                Skill = new Elements<SkillElement>("Skill", this);
                layerTree = new System.Collections.Generic.Dictionary<NSkill.SkillLayer.Flyweight,
                                                    System.Collections.Generic.List<SkillElement>>();
            }

            public System.Collections.Generic.Dictionary<NSkill.SkillLayer.Flyweight,
                        System.Collections.Generic.List<SkillElement>> LayerTree { get { return layerTree; } }

            /// <summary>
            /// For example, elements A on layer L1, B on L2 and C on L1 give {L1: [A, C], L2: [B]},
            /// in the order they appear in Skill. layerTree is never cleared here, so a second call
            /// appends each element again.
            /// </summary>
            public static void OnBinaryAfterLink()
            {
                foreach (AFlyweight item in Static.Instance.Container)
                {
                    var skillSet = item as SkillSet.Flyweight;

                    foreach (SkillElement skillElement in skillSet.Skill)
                    {
                        var layerFlyweight = skillElement.SkillLayer.Flyweight;
                        // Follows nextFlyweight from the element's skill until it reaches null, so
                        // every linked skill record gets the same layer.
                        for (NSkill.Skill.BinaryFlyweight e = skillElement.Flyweight; e != null; e = e.nextFlyweight)
                            e.SkillLayer = layerFlyweight;

                        // A layer seen for the first time gets a new one-item list. A layer
                        // already present has the element appended.
                        System.Collections.Generic.List<SkillElement> list = null;
                        var exist = skillSet.layerTree.TryGetValue(layerFlyweight, out list);
                        if (!exist)
                        {
                            list = new System.Collections.Generic.List<SkillElement>();
                            list.Add(skillElement);
                            skillSet.layerTree.Add(layerFlyweight, list);
                        }
                        else
                        {
                            list.Add(skillElement);
                        }
                    }
                }
            }

            public class SkillElement : Infra.NFlyweight.AElement
            {
                private Infra.NFlyweight.CodeRef<NSkill.Skill.Flyweight> FlyweightCode;
                private NSkill.Skill.BinaryFlyweight flyweight;
                public Infra.NFlyweight.Integer Point;
                public Infra.NFlyweight.Integer PCLevel;
                public Infra.NFlyweight.CodeRef<NSkill.SkillLayer.Flyweight> SkillLayer;
                public Infra.NFlyweight.Text UISort;

                /// <summary>
                /// Page index set by OnAfterLoad from UISort: 0, 1 or 2.
                /// </summary>
                public int pageIndex;

                public SkillElement()
                {
                    FlyweightCode = new Infra.NFlyweight.CodeRef<NSkill.Skill.Flyweight>("Flyweight", this);
                    Point = new Infra.NFlyweight.Integer("Point", this);
                    PCLevel = new Infra.NFlyweight.Integer("PCLevel", this);
                    UISort = new Infra.NFlyweight.Text("UISort", this);

                    // Point and PCLevel default to 1. UISort defaults to "Active", which maps to
                    // page 0.
                    Point.SetDefault(1);
                    PCLevel.SetDefault(1);
                    SkillLayer = new Infra.NFlyweight.CodeRef<NSkill.SkillLayer.Flyweight>("SkillLayer", this);
                    UISort.SetDefault("Active");

                    pageIndex = 0;
                }

                /// <summary>
                /// Looks up FlyweightCode.Value in the Skill binary container on first access and
                /// caches the hit. A null result is not cached, so the next access searches again.
                /// </summary>
                public NSkill.Skill.BinaryFlyweight Flyweight
                {
                    get
                    {
                        if (flyweight == null)
                            flyweight = NSkill.Skill.Static.Instance.BinaryContainer.SearchCode(FlyweightCode.Value);
                        return flyweight;
                    }
                }
            }
        }

        private class Extend : IExtend
        {
            public Extend() { }

            /// <summary>
            /// The match is exact and case-sensitive: "Active" gives 0, "Buff" gives 1 and
            /// "Passive" gives 2. Any other text leaves pageIndex at 0 from the constructor.
            /// </summary>
            public void OnAfterLoad(AFlyweight flyweight, System.Collections.Generic.Dictionary<string, string> row)
            {
                Flyweight skillSetFlyweight = flyweight as SkillSet.Flyweight;

                foreach (Flyweight.SkillElement element in skillSetFlyweight.Skill)
                {
                    string uisort = element.UISort.Value;
                    if (uisort == "Active")
                        element.pageIndex = 0;
                    if (uisort == "Buff")
                        element.pageIndex = 1;
                    if (uisort == "Passive")
                        element.pageIndex = 2;                    
                }
            }

            public void OnAfterLink() { }

            public void OnAfterValidate() { }
        }

        public class Static : Infra.NFlyweight.Facade<Flyweight>
        {
            public Static()
                : base(new Extend())
            {
            }

            private static Static instance = new Static();
            public static Static Instance { get { return instance; } }
        }
    }
}
