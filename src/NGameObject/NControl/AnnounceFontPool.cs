/*
 * Pools copies of the Font template under this control. Initialize sets the cap and fills the
 * queue with that many copies. Dequeue hands out a queued copy or makes a new one. Enqueue hides a
 * returned copy by scaling it to zero, or destroys it once the queue already holds the cap.
 */
namespace NGameObject.NControl
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public class AnnounceFontPool : IControl
    {
        private int count;
        public NAnnounceFontPool.AnnounceFont Font;
        private Queue<NAnnounceFontPool.AnnounceFont> queue = new Queue<NAnnounceFontPool.AnnounceFont>();

        private NAnnounceFontPool.AnnounceFont Create()
        {
            // Font must be assigned before any copy is made. Each copy is parented under this
            // control at unit scale and made active.
            NAnnounceFontPool.AnnounceFont component = UnityEngine.Object.Instantiate<NGameObject.NControl.NAnnounceFontPool.AnnounceFont>(this.Font);
            component.transform.parent = base.transform;
            component.transform.localScale = Vector3.one;
            component.gameObject.SetActive(true);
            return component;
        }

        public NAnnounceFontPool.AnnounceFont Dequeue()
        {
            if (this.queue.Count < 1)
            {
                NAnnounceFontPool.AnnounceFont font2 = this.Create();
                font2.gameObject.SetActive(true);
                return font2;
            }
            NAnnounceFontPool.AnnounceFont font = this.queue.Dequeue();
            // A queued font can compare equal to null once its object has been destroyed, and a
            // fresh copy is returned in that case.
            if (null != font)
            {
                font.transform.localScale = Vector3.one;
                return font;
            }
            return this.Create();
        }

        public void Enqueue(NAnnounceFontPool.AnnounceFont font)
        {
            // For example, after Initialize(3), dequeuing four fonts creates a fourth, and
            // returning all four queues three and destroys the last. Before Initialize the cap is
            // 0, so every returned font is destroyed.
            if (this.count <= this.queue.Count)
            {
                UnityEngine.Object.Destroy(font.gameObject);
            }
            else
            {
                font.transform.localScale = Vector3.zero;
                this.queue.Enqueue(font);
            }
        }

        public void Initialize(int count)
        {
            this.count = count;
            int num = 0;
            int num2 = this.count;
            while (num < num2)
            {
                this.queue.Enqueue(this.Create());
                num++;
            }
        }

        public override void SetBackButton()
        {
        }
    }
}
