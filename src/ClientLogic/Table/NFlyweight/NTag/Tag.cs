/*
 * Loads the "Client.Tag" sheet, where each row gives a new Code for an existing tag named by
 * OriginalTag. After validation it adds those codes as aliases to the game's shared tag container.
 * OnAfterValidate calls UpdateLink, whose body runs once because of the link flag. For each row it
 * looks up OriginalTag and reports a validation failure if the tag is absent. Otherwise it maps
 * the row's Code to the same ITag object, unless that code is already present. For example, Code
 * "A" with OriginalTag "B" makes TagContainer["A"] the same object as TagContainer["B"].
 */
using NGameProcess.NField.NFunction.NTag;
using Swift.Infra.NFlyweight;
using Swift.Infra.NSheet;
using System.Collections.Generic;
using UnityEngine;


namespace ClientLogic.Table.NFlyweight.NTag
{
    public class Tag
    {
        [Flyweight("Client.Tag")]
        public class Flyweight : AFlyweight
        {
            public Code Code;
            public Text OriginalTag;

            public Flyweight()
            {
                this.Code = new Code("Code", this);
                this.OriginalTag = new Text("OriginalTag", this);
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
                Static.Instance.UpdateLink();
            }
        }
        
        public class Static : Facade<Flyweight>
        {
            static Static instance = null;
            /// <summary>
            /// Guards UpdateLink so the alias pass runs once per facade even if OnAfterValidate
            /// fires again.
            /// </summary>
            bool link = false;

            public Static()
                : base(new Extend())
            { }
            

            public static Static Instance
            {
                get
                {
                    if (instance == null)
                    {
                        instance = new Static();
                    }

                    return instance;
                }
            }

            internal void UpdateLink()
            {
                if (link == true)
                    return;

                link = true;

                foreach (AFlyweight iter in Static.Instance.Container)
                {
                    Flyweight tag = iter as Flyweight;
                    ITag originalTag = null;
                    // TryGetValue leaves originalTag null when the name is missing, which the next
                    // check turns into a reported error rather than an exception.
                    NGameProcess.NField.NFunction.NTag.Static.Instance.TagContainer.TryGetValue(tag.OriginalTag.Value, out originalTag);
                    if (originalTag == null)
                    {
                        // Reports the unknown name and skips only this row, so the remaining rows
                        // still get linked.
                        Swift.Infra.NSheet.Static.Error.ValidateFail("Wrong QuestTag " + tag.OriginalTag.Value);
                        continue;
                    }
                    
                    // An existing entry wins: a code already in the container keeps its current
                    // tag, and Add is never reached, so no duplicate-key exception is thrown.
                    if (NGameProcess.NField.NFunction.NTag.Static.Instance.TagContainer.ContainsKey(tag.Code.Value) == true)
                        continue;

                    NGameProcess.NField.NFunction.NTag.Static.Instance.TagContainer.Add(tag.Code.Value, originalTag);
                }
            }

        }

    }
}
