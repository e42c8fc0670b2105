/*
 * Drives the hot-time alarm panel on the main interface from the logic-side hot-time stock table.
 * Begin rebuilds the panel's list from stocks that have a HotTimeUI table entry, opens the panel,
 * starts loading a one-shot effect and a looping button effect, and shows the first entry. End
 * clears and hides the panel. Update compares the number of displayable stocks with the list to
 * restart or end the panel, unloads the one-shot effect once it finishes, and restarts the loop
 * animation. Next, Prev and SetUI page through the list via FocusIndex, and Toggle collapses or
 * opens the panel, swapping the one-shot effect for the blinking loop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using NGameObject.NControl;
using NGameObject.NObject.NField;
using NGameObject.NObject;
using NGameObject.NObject.NField.NControl;
using NGameObject.NControl.NMainInterface;
using NBase.NProcess;
using NGameProcess.NField.NFunction.NResource;
using ClientLogic.NDebug;
using Swift.Infra;
using NBase.NObject.NFlyweight;
using NBase.NProcess.NPerform;
using UIBase.NUtility;

namespace NGameProcess.NField.NFunction
{

    //HotTime에 대한 Main Interface Control 단위에서의 Control 과 흐름 처리
    public static class HotTime
    {
        /// <summary>
        /// Begin is a full rebuild, so Update can call it again whenever the number of displayable
        /// stocks changes.
        /// </summary>
        public static void Begin(Dictionary<int, Logic.HotTime.Stock> valueTree)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            HotTimeAlarm control = field.MainInterface.Control.HotTimeAlarm;
            control.gameObject.SetActive(true);

            //Toggle 로드시 바로 Toggle Open 하도록 함
            control.ButtonToggle.SetState(true, true);
            control.HotTimeObject.SetActive(true);

            // Clearing first keeps a repeated Begin from duplicating entries.
            control.List.Clear();

            foreach (KeyValuePair<int, Logic.HotTime.Stock> pair in valueTree)
            {
                Logic.HotTime.Stock stock = pair.Value;

                // Stocks whose type has no HotTimeUI entry are skipped, so the list can be shorter
                // than valueTree. Update uses the same filter so that the two counts stay
                // comparable.
                ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Flyweight f = ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Static.Instance.Container.Search(stock.type) as ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Flyweight;
                if (null == f)
                    continue;

                control.List.Add(f);
            }

            // With zero or one entry there is nothing to page through, so both paging buttons are
            // disabled.
            if (control.List.Count <= 1)
            {
                control.ButtonPrev.Disable();
                control.ButtonNext.Disable();
            }
            else
            {
                control.ButtonPrev.Enable();
                control.ButtonNext.Enable();
            }

            // FocusIndex is reset even when the list is empty. SetUI is only called below when
            // there is an entry to show.
            control.FocusIndex = 0;

            //HotTimeEffect
            if (field.HotTimeEffect == null)
            {
                // Loaded only when no effect is held, so a restart from Update while the effect is
                // still playing does not load a second one.
                field.HotTimeEffect = NResource.NUI.Loader<NGameObject.NObject.NField.NControl.HotTimeEffect>.Load(LoadCompleteHottimeEffect);
            }

            //점멸되는 표시
            if (control.LoopEffect == null)
            {
                // The loop effect is created once and kept across later Begin calls until End
                // unloads it.
                Asset effect = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Fx/Static/UI/ContentsOpen/ContentsOpenLoop", false);
                control.LoopEffect = Resource.AsyncLoadGameObject(effect, null, LoadCompleteLoopEffect);

            }

            // Only shows an entry when the list has at least one.
            if (control.List.Count > 0)
                SetUI(0);
        }

        /// <summary>
        /// Runs when the one-shot effect has loaded. It asserts the loaded object is the one stored
        /// in the field, calls Enable(false) on its control, enables and initializes the inner
        /// Effect, and moves it to the panel's HotTimeObject position. Update then unloads it once
        /// Effect.IsFinished.
        /// </summary>
        static void LoadCompleteHottimeEffect(NGameObject.NObject.NField.NControl.HotTimeEffect objectControl)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            Trace.Assert(objectControl == field.HotTimeEffect);

            var mainControl = field.MainInterface.Control.HotTimeAlarm;

            field.HotTimeEffect.Control.Enable(false);
            NGameObject.NControl.HotTimeEffect effectControl = field.HotTimeEffect.Control;
            effectControl.Effect.Enable();
            effectControl.Effect.Initialize();
            field.HotTimeEffect.Control.transform.position = mainControl.HotTimeObject.transform.position;


        }

        /// <summary>
        /// Runs when the loop effect has loaded. It reparents the effect under the toggle button
        /// with a zeroed local offset and unit scale, copies the panel's layer so the same camera
        /// draws it, and leaves it inactive until Toggle collapses the panel. The sprite is cached
        /// for Update and Toggle, and the observer ties its render queue to the button sprite with
        /// an offset of 1.
        /// </summary>
        static void LoadCompleteLoopEffect(NBase.NObject.Resource.GameObject resource)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            var mainControl = field.MainInterface.Control.HotTimeAlarm;

            mainControl.LoopEffect.Value.layer = mainControl.gameObject.layer;
            mainControl.LoopEffect.Value.transform.parent = mainControl.ButtonToggle.transform;
            mainControl.LoopEffect.Value.transform.localPosition = Vector3.zero;
            mainControl.LoopEffect.Value.transform.localScale = Vector3.one;
            mainControl.LoopEffect.Value.SetActive(false);


            mainControl.LoopEffectSprite = mainControl.LoopEffect.Value.GetComponent<EzPackedSprite>();
            RenderQueueObserver observer = mainControl.LoopEffect.Value.AddComponent<RenderQueueObserver>();
            observer.target = mainControl.ButtonToggle.Sprite;
            observer.offset = 1;

        }

        public static void End()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            HotTimeAlarm mainControl = field.MainInterface.Control.HotTimeAlarm;
            // If the panel is already hidden, End returns without doing anything, so repeated
            // calls are harmless.
            if (false == mainControl.gameObject.activeSelf)
                return;


            Debug.LogWarning("EndHotTime");
            mainControl.List.Clear();
            // -1 marks that no entry is selected.
            mainControl.FocusIndex = -1;

            // The loop effect is unloaded and both references are nulled, so Update's loop-restart
            // check and Toggle's effect handling skip it afterwards. field.HotTimeEffect is not
            // touched here.
            Resource.Unload(mainControl.LoopEffect);
            mainControl.LoopEffect = null;
            mainControl.LoopEffectSprite = null;

            mainControl.gameObject.SetActive(false);
        }

        /// <summary>
        /// The panel counts as on if it is active or still holds entries.
        /// </summary>
        public static bool IsOn()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;
            if (true == field.MainInterface.Control.HotTimeAlarm.gameObject.activeSelf)
                return true;

            if (field.MainInterface.Control.HotTimeAlarm.List.Count > 0)
            {
                return true;
            }
            return false;
        }

        public static void Update()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            HotTimeAlarm control = field.MainInterface.Control.HotTimeAlarm;


            //시작 갯수 end 갯수가 다르면 update
            int nextNo = Logic.Static.HotTime.ValueTree.Values.Count(stock => null != ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Static.Instance.Container.Search(stock.type));
            // Example: the list holds 2 entries and the logic table now has 3 displayable stocks,
            // so Begin rebuilds the list. If the count drops to 0, End hides the panel and the
            // effect checks below are skipped.
            int currentNo = control.List.Count;
            if (nextNo != currentNo)
            {
                if (nextNo == 0)
                {
                    End();
                    return;
                }
                Begin(Logic.Static.HotTime.ValueTree);
            }

            //HotTimeEffect
            if (null != field.HotTimeEffect && null != field.HotTimeEffect.Control)
            {
                // After the one-shot effect finishes it is unloaded and the field reference is
                // cleared, so a later Begin can load it again.
                if (field.HotTimeEffect.Control.Effect.IsFinished)
                {
                    NResource.NUI.Loader<NGameObject.NObject.NField.NControl.HotTimeEffect>.Unload(field.HotTimeEffect);
                    field.HotTimeEffect = null;
                }
            }


            if (null != control.LoopEffect && null != control.LoopEffectSprite)
            {
                // Restarting frame 0 whenever the animation stops keeps the loop blinking. It is
                // only visible while Toggle has activated its GameObject.
                if (false == control.LoopEffectSprite.Animating)
                {
                    control.LoopEffectSprite.PlayAnim(0);
                }
            }
        }

        public static void Next()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            HotTimeAlarm mainControl = field.MainInterface.Control.HotTimeAlarm;

            // At the last entry Next does nothing. For example, with 3 entries and FocusIndex 2 it
            // returns without change.
            if (mainControl.FocusIndex == mainControl.List.Count - 1)
                return;
            mainControl.FocusIndex++;
            SetUI(mainControl.FocusIndex);
        }

        public static void Prev()
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            HotTimeAlarm mainControl = field.MainInterface.Control.HotTimeAlarm;

            if (mainControl.FocusIndex == 0)
                return;
            mainControl.FocusIndex--;
            SetUI(mainControl.FocusIndex);
        }

        /// <summary>
        /// The index must be inside the list. The counter is one-based: index 0 of 3 entries shows
        /// "( 1 / 3 )".
        /// </summary>
        static void SetUI(int index)
        {
            Field field = NGameObject.NObject.Static.Instance.Field;

            HotTimeAlarm mainControl = field.MainInterface.Control.HotTimeAlarm;

            ClientLogic.Table.NFlyweight.NUI.HotTimeUI.Flyweight f = mainControl.List[index];

            mainControl.Icon.SetSprite(f.Icon.Value);

            // The name is resolved through the language table using the entry's Language key, not
            // shown directly.
            string langStr = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.GetMessage(f.Language.Value);
            mainControl.Name.SetText(langStr);

            StringBuilder builder = new StringBuilder();
            builder.Append("( ").Append(index + 1).Append(" / ").Append(mainControl.List.Count).Append(" )");
            mainControl.Count.SetText(builder.ToString());

        }

        public static void Toggle()
        {
            try
            {
                Field field = NGameObject.NObject.Static.Instance.Field;

                HotTimeAlarm mainControl = field.MainInterface.Control.HotTimeAlarm;
                // A toggle that is not active means the panel is collapsed, so this branch opens
                // it and hides the blinking loop. The else branch collapses the panel, unloads any
                // one-shot effect, and shows and plays the loop. As a result, the loop blinks only
                // while the panel is collapsed.
                if (false == mainControl.ButtonToggle.IsActive)
                {
                    mainControl.ButtonToggle.SetState(true, true);
                    mainControl.HotTimeObject.SetActive(true);
                    if (mainControl.LoopEffect != null && null != mainControl.LoopEffect.Value)
                    {
                        mainControl.LoopEffect.Value.SetActive(false);
                    }

                    if (null != mainControl.LoopEffectSprite)
                        mainControl.LoopEffectSprite.Hide(false);
                }
                else
                {
                    mainControl.ButtonToggle.SetState(false, true);
                    mainControl.HotTimeObject.SetActive(false);
                    if (null != field.HotTimeEffect && null != field.HotTimeEffect.Control)
                    {
                        NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.HotTimeEffect>.Unload(field.HotTimeEffect);
                        field.HotTimeEffect = null;
                    }

                    if (null != mainControl.LoopEffect && null != mainControl.LoopEffect.Value)
                    {
                        mainControl.LoopEffect.Value.SetActive(true);
                    }

                    if (null != mainControl.LoopEffectSprite)
                        mainControl.LoopEffectSprite.PlayAnim(0);
                }
            }
            catch (Exception e)
            {
                Field field = NGameObject.NObject.Static.Instance.Field;
                if (null == field || null == field.MainInterface || null == field.MainInterface.Control)
                {
                    Trace.Breadcrumb("hottime 1");
                }
                else
                {
                    HotTimeAlarm mainControl = field.MainInterface.Control.HotTimeAlarm;
                    if (null == mainControl)
                    {
                        Trace.Breadcrumb("hottime 2");
                    }
                    else if (null == mainControl.ButtonToggle)
                    {
                        Trace.Breadcrumb("hottime 3");
                    }
                    else if (null == mainControl.HotTimeObject)
                    {
                        Trace.Breadcrumb("hottime 4");
                    }
                    else if (null == mainControl.LoopEffect || null == mainControl.LoopEffect.Value)
                    {
                        Trace.Breadcrumb("hottime 5");
                    }
                }

                Debugger.MarkAsKnownException(e);
            }
        }
    }
}
