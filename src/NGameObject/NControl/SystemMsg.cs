/*
 * Shows short on-screen notices in a fixed number of slots stacked downward from an anchor. Once
 * the resource patch is complete, Update starts one asynchronous load of a message item prefab per
 * slot, and each successful load places its item one row below the previous one. Until every slot
 * has loaded, Notify queues messages in pendingItems, and the load that fills the last slot
 * replays them through setMsg and drops the list. NotifyCount counts the occupied slots. When the
 * slots are full, or the top slot stops showing, PushNotifyMessages moves the visible texts up one
 * slot and frees the last occupied one.
 */
using NBase.NProcess;
using System;
using NGameObject.NControl.NSystemMessage;
using System.Collections.Generic;
using NBase.NObject.NFlyweight;
using NGameObject.NObject;
using UnityEngine;


namespace NGameObject.NControl
{
    public class SystemMsg : IControl
    {
        /// <summary>
        /// Holds one queued message until every slot has loaded.
        /// </summary>
        private class MsgInfo
        {
            public string text = string.Empty;
            public string prefixIconName = string.Empty;
            public Color color = Color.white;
        }

        [UnityEngine.SerializeField]
        private int _capacity;
        [UnityEngine.SerializeField]
        private float _showTime;
        [UnityEngine.SerializeField]
        private float _fadeTime;
        /// <summary>
        /// Number of slots that currently hold a message, and so the index setMsg writes to next.
        /// </summary>
        [UnityEngine.SerializeField]
        private int NotifyCount;
        [UnityEngine.SerializeField]
        private Transform _Anchor;
        
        private List<MsgItem> msgItems;
        private List<MsgInfo> pendingItems;

        public NBase.NObject.Resource.GameObject[] resources;
        private bool initialize;


        public SystemMsg()
            : base()
        { }
        /// <summary>
        /// True once every requested load has succeeded. A failed load adds no item, so the count
        /// stays short and Notify keeps queuing.
        /// </summary>
        private bool isReady
        {
            get { return msgItems.Count == _capacity; }
        }
        public override void SetBackButton()
        {
            // disable
        }
        /// <summary>
        /// The lists and resource array are sized from _capacity here, and they must exist before
        /// Initialize and OnDestroy use them.
        /// </summary>
        void Awake()
        {
            msgItems = new List<MsgItem>(_capacity);
            pendingItems = new List<MsgInfo>(_capacity);
            resources = new NBase.NObject.Resource.GameObject[_capacity];
        }
        /// <summary>
        /// The flag is set first so that Update calls this only once. Each load reports back
        /// through OnLoadSuccess or OnLoadFail.
        /// </summary>
        private void Initialize()
        {
            initialize = true;
            for (int i = 0; i < _capacity; i++)
            {
                Asset info = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("DummyObject/UI/Object/SystemMessage/MsgItem", false);
                resources[i] = NBase.NProcess.NPerform.Resource.AsyncLoadGameObject(info, null, OnLoadSuccess, OnLoadFail, false, 1000u, false);
            }
        }
        void OnDestroy()
        {
            // 할당된 자원 해제
            for (int i = 0; i < resources.Length; i++)
            {
                NBase.NProcess.NPerform.Resource.Unload(resources[i]);
                resources[i] = null;
            }

            // pendingItems is already null once the queue has been flushed, so it needs the check.
            if (null != pendingItems)
            {
                pendingItems.Clear();
                pendingItems = null;
            }
            msgItems.Clear();
            msgItems = null;
            resources = null;
        }

        private void OnLoadSuccess(NBase.NObject.Resource.GameObject resource)
        {
            MsgItem item = resource.Value.GetComponent<MsgItem>();
            item.Initialize(_showTime, _fadeTime);
            item.transform.parent = transform;
            item.transform.localScale = Vector3.one;
            float height = (float)item.FontSize + 14; // 해당 오브젝트의 Height가 잡히지 않아서 폰트 크기로 계산한다.
            // Items stack downward by count. Example: FontSize 20 gives a height of 34, so the
            // third item (count 2) sits 68 units below the anchor.
            item.transform.localPosition = _Anchor.localPosition + new Vector3(0, -height * msgItems.Count);

            msgItems.Add(item);

            // Only the load that fills the last slot flushes the queue. After that pendingItems is
            // null, but isReady stays true, so Notify no longer reaches pendingMsg.
            if (msgItems.Count != _capacity)
                return;

            // flush
            foreach (var pending in pendingItems)
            {
                setMsg(pending.prefixIconName, pending.text, pending.color);
            }
            pendingItems.Clear();
            pendingItems = null;
        }

        private void OnLoadFail(NBase.NObject.Resource.GameObject resource, string error)
        {
            UnityEngine.Debug.LogError("SystemMsg OnLoadFail error : " + error);
        }
        
        /// <summary>
        /// Copies each slot from the one below it while that lower one is still showing, and stops
        /// at the first hidden one. It then resets the last occupied slot for reuse. Example:
        /// capacity 3 with all three showing; slot 0 takes slot 1, slot 1 takes slot 2, NotifyCount
        /// becomes 2, and slot 2 is reinitialized.
        /// </summary>
        private void PushNotifyMessages()
        {
            for (int i = 0; i < msgItems.Count - 1; i++)
            {
                MsgItem target = msgItems[i];
                MsgItem newer = msgItems[i + 1];

                if (false == newer.IsShow)
                    break;

                target.Copy(newer);
            }

            NotifyCount--;
            msgItems[NotifyCount].Initialize(_showTime, _fadeTime);
        }

        /// <summary>
        /// Any background request is ignored; the base is always enabled without one.
        /// </summary>
        public override void Enable(bool isNeedBackground = false)
        {
            base.Enable(false);
        }
        public override void Disable()
        {
            base.Disable();
        }
        /// <summary>
        /// Returns false without showing anything when a visible slot already shows the same text.
        /// Queued messages are not checked for duplicates and always return true. An empty icon
        /// name falls back to the default.
        /// </summary>
        public bool Notify(string prefixIconName, string text, Color color)
        {
            if (string.IsNullOrEmpty(prefixIconName))
                prefixIconName = "blank64"; // default

            if (false == isReady)
            {
                pendingMsg(prefixIconName, text, color);
            }
            else
            {
                foreach (MsgItem item in msgItems)
                {
                    if (null == item)
                        continue;

                    if (false == item.IsShow)
                        continue;

                    if (item._text.Label.text == text)
                        return false;
                }

                setMsg(prefixIconName, text, color);
            }

            return true;
        }
        private void pendingMsg(string prefixIconName, string text, Color color)
        {
            MsgInfo info = new MsgInfo();
            info.text = text;
            info.prefixIconName = prefixIconName;
            info.color = color;

            pendingItems.Add(info);
        }
        /// <summary>
        /// Example: capacity 3 and NotifyCount 3; the push drops the count to 2, the message goes
        /// into slot 2, and the count returns to 3.
        /// </summary>
        private void setMsg(string prefixIconName, string text, Color color)
        {
            // 최대 노출 수를 넘진 않는다
            if (NotifyCount >= _capacity)
                PushNotifyMessages();

            // 이제 notify_count는 slot 수보다 적어야 한다
            msgItems[NotifyCount].Set(text, prefixIconName, null);
            msgItems[NotifyCount].SetFontColor(color);

            NotifyCount++;
        }

        /// <summary>
        /// Waits for the resource patch, then for all slots. After that it ticks every item each
        /// frame.
        /// </summary>
        void Update()
        {
            if (false == initialize)
            {
                if (NGameObject.NObject.Static.Instance.Global.CompleteResourcePatch)
                {
                    Initialize();
                }
                return;
            }
            if (false == isReady)
                return;

            foreach (MsgItem item in msgItems)
            {
                item.ItemUpdate();
            }

            // When the top slot has stopped showing, the rest move up one slot, so the oldest
            // visible message ends up at the top.
            if (false == msgItems[0].IsShow)
            {
                if (0 == NotifyCount)
                    return;

                PushNotifyMessages();
            }
        }
    }
}
