/*
 * Keeps the global list of loading-screen tip codes and shows one tip at a time. UpdateTip refills
 * the list from the loading tip table, filtered either by the Account flag or by the level range.
 * Show shows the message for the loading page's current index. When that index has no tip, Show
 * reshuffles the list and resets the index instead.
 */
using NGameObject.NControl;
using NGameObject.NObject.NStatic;
using NBase;

using UnityEngine;
using Swift.Infra;
using Swift.Infra.NFlyweight;

namespace NGameProcess.NStatic.NFunction
{
    public static class LoadingTip
    {
        //  @20121107	Loading Tip를 섞는다.
        static private int ShakeList(string target1, string target2)
        {
            // Ignores both arguments and returns -1, 0 or 1, because the upper bound of the int
            // Range is exclusive. Sorting with this comparer gives a random order.
            return UnityEngine.Random.Range(-1, 2);
        }

        static private void Prepare()
        {
            //  1. 정렬
            NGameObject.NObject.NStatic.LoadingTip tip = NGameObject.NObject.Static.Instance.Global.LoadingTip;
            tip.Sort(ShakeList);

            //  2. Index초기화
            LoadingPage page = NBase.NObject.Static.Instance.Fader.LoadingControl;
            page.InitIndex();
        }

        static public void Show()
        {
            NGameObject.NObject.NStatic.LoadingTip tip = NGameObject.NObject.Static.Instance.Global.LoadingTip;
            LoadingPage page = NBase.NObject.Static.Instance.Fader.LoadingControl;

            string code;
            bool result = tip.TryGetValue(page.CurrentIndex,out code);

            // On a miss nothing is shown on this call; the list is reshuffled and the index reset,
            // so the next Show call can find a tip.
            if (false == result)
            {
                Prepare();
                return;
            }

            string message = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(code);
            page.Show(message);
        }

        static public void UpdateTip()
        {
            NGameObject.NObject.NStatic.LoadingTip tip = NGameObject.NObject.Static.Instance.Global.LoadingTip;
            // Both UpdateTip overloads clear the list first, so tips from an earlier filter never
            // carry over.
            tip.Clear();

            Container<ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Flyweight> container = ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Static.Instance.Container;
            foreach (AFlyweight af in container)
            {
                ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Flyweight fly = af as ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Flyweight;
                // Only rows whose Account flag is true are kept.
                if (false == fly.Account.Value) { continue; }

                tip.Insert(fly.MessageCode.Value);
            }
        }

        static public void UpdateTip(Logic.NTable.NFlyweight.NCharacter.Level.Flyweight levelFly)
        {
            NGameObject.NObject.NStatic.LoadingTip tip = NGameObject.NObject.Static.Instance.Global.LoadingTip;
            tip.Clear();

            int levelIndex = levelFly.Index.Value;
            Container<ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Flyweight> container = ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Static.Instance.Container;
            foreach (AFlyweight af in container)
            {
                ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Flyweight fly = af as ClientLogic.Table.NFlyweight.NLoadingTip.LoadingTip.Flyweight;

                // Both bounds are inclusive. At level 10, a row with MinLevel 5 and MaxLevel 10 is
                // kept, while one with MaxLevel 9 is skipped.
                if (levelIndex < fly.MinLevel.Value) { continue; }

                if (levelIndex > fly.MaxLevel.Value) { continue; }

                tip.Insert(fly.MessageCode.Value);
            }
        }
    }
}
