/*
 * Instantiates the buff and debuff icon slots from one template and keeps them in two lists for
 * other code to fill. Buffs form a single row; debuffs fill two rows column by column.
 */
using System.Collections.Generic;
using UnityEngine;
using UIBase;
using UIBase.NUtility;
using UIBase.NComponent;
using NGameProcess.NField;
using NGameObject.NObject.NField;
using Logic.NFeature;

namespace NGameObject.NControl.NMainInterface
{
    public class BuffContainer : MonoBehaviour
    {
        public List<BuffListItem> BuffList = new List<BuffListItem>();
        public List<BuffListItem> DebuffList = new List<BuffListItem>();
        
        public Transform BuffParent;
        public Transform DeBuffParent;

        public int BuffCapacity;
        public int DebuffCapacity;
               
        public GameObject BuffItem;
        /// <summary>
        /// Each call appends new clones; the lists are not cleared first, so calling it again
        /// doubles the slots.
        /// </summary>
        public void Build()
        {
            for (int i = 0; i < this.BuffCapacity; ++i)
            {
                var cloneObject = GameObject.Instantiate(this.BuffItem) as GameObject;
                cloneObject.transform.parent = this.BuffParent;
                // Buffs sit 40 units apart from x = -140, so slot 3 is at x = -20.
                cloneObject.transform.localPosition = new Vector3(-140 + i * 40, 0);
                cloneObject.transform.localScale = Vector3.one;
                cloneObject.name = string.Format("Buff_{0}", i);

                var bufferItem = cloneObject.GetComponent<BuffListItem>();
                // Text labels start hidden on every clone.
                bufferItem.label.gameObject.SetActive(false);
                
                this.BuffList.Add(bufferItem);
            }
            {
                for (int i = 0; i < this.DebuffCapacity; ++i)
                {
                    // Debuffs fill columns of two: even indices on y = 0, odd on y = -60. Slot 3
                    // goes to column 1 at x = -100, y = -60.
                    float x = -140 + (i / 2) * 40;
                    float y = ((i % 2) == 0) ? 0 : -60;

                    var cloneObject = GameObject.Instantiate(this.BuffItem) as GameObject;
                    cloneObject.transform.parent = this.DeBuffParent;
                    cloneObject.transform.localPosition = new Vector3(x, y);
                    cloneObject.transform.localScale = Vector3.one;
                    cloneObject.name = string.Format("Debuff_{0}", i);
                    var bufferItem = cloneObject.GetComponent<BuffListItem>();
                    bufferItem.label.gameObject.SetActive(false);
                    
                    this.DebuffList.Add(bufferItem);
                }
            }
        }
    }
}
