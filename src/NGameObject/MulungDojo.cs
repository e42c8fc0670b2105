/*
 * Defines the dojo's UI controls: the lobby screen with best, this-week and last-week records,
 * exit and ticket-shortage prompts, the in-run panel, a result popup and a round title. The result
 * popup and the round title reveal their parts in timed coroutines, activating one element per
 * step. The lobby and every popup push their close, cancel or confirm button in SetBackButton,
 * while the in-run panel and the round title push none. When its display ends, RoundTitle hides
 * itself, unloads the field scene's round-title reference and nulls it.
 */
namespace NGameObject
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;
    using UIBase;
    using UIBase.NComponent;
    using UIBase.NObject.NList;

    namespace NControl
    {
        namespace NThemaDungeon
        {
            namespace NMulungDojo
            {
                public class MulungDojo : IControl
                {
                    public CUIText TicketCount;

                    public CUIText BestClearFloor;
                    public CUIText BestClearTimeMin;
                    public CUIText BestClearTimeSec;

                    public CUIText ThisWeekRank;
                    public CUIText ThisWeekClearFloor;
                    public CUIText ThisWeekClearTimeMin;
                    public CUIText ThisWeekClearTimeSec;

                    public CUIText LastWeekRank;
                    public CUIText LastWeekClearFloor;
                    public CUIText LastWeekClearTimeMin;
                    public CUIText LastWeekClearTimeSec;

                    public CUIButton ShowRankingButton;
                    public CUIButton ShowRewardButton;
                    public CUIButton StartButton;
                    public CUIButton CloseButton;

                    public override void SetBackButton()
                    {
                        StackBackButton.Push(CloseButton);
                    }

                    public override void SetTutorial() { }
                }

                public class MulungDojoExitPopup : IControl
                {
                    public CUIText TextMessage;
                    public CUIButton BtnCancel;
                    public CUIButton BtnConfirm;

                    public override void SetBackButton()
                    {
                        StackBackButton.Push(BtnCancel);
                    }
                }

                public class MulungDojoPanel : IControl
                {
                    public CUIButton ExitButton;
                    
                    /// <summary>
                    /// HideInInspector keeps these public fields out of the Inspector while leaving
                    /// them reachable from other code.
                    /// </summary>
                    [HideInInspector]
                    public NGameObject.NObject.NField.CoolTime PotionCoolTime;

                    public override void SetBackButton()
                    {

                    }

                    public override void SetTutorial() { }

                    /// <summary>
                    /// These have no initializer, so they hold DateTime's default value (MinValue)
                    /// until something assigns them.
                    /// </summary>
                    [HideInInspector]
                    public System.DateTime startTime;
                    [HideInInspector]
                    public System.DateTime endTime;
                }

                public class MulungDojoResultPopup : IControl
                {
                    public CUIButton ConfirmButton;

                    public CUIText ClearTime;
                    public CUIText ClearFloor;
                    public CUIText MyRank;

                    public GameObject ClearStamp;
                    public CUISpriteAnim AllStamp;

                    /// <summary>
                    /// StartCoroutine needs this GameObject to be active; the reveal sequence then
                    /// runs for about 2.8 seconds.
                    /// </summary>
                    public void Show()
                    {
                        StartCoroutine(Show_Co());
                    }

                    /// <summary>
                    /// Timeline from the call: clear time at 1.0 s, floor at 1.4 s, rank at 1.8 s,
                    /// stamp at 2.2 s, the AllStamp check at 2.3 s and the confirm button at 2.8 s,
                    /// so the confirm button is activated last.
                    /// </summary>
                    public IEnumerator Show_Co()
                    {
                        yield return new WaitForSeconds(1.0f);
                        ClearTime.gameObject.SetActive(true);

                        yield return new WaitForSeconds(0.4f);
                        ClearFloor.gameObject.SetActive(true);

                        yield return new WaitForSeconds(0.4f);
                        MyRank.gameObject.SetActive(true);

                        yield return new WaitForSeconds(0.4f);
                        ClearStamp.SetActive(true);

                        yield return new WaitForSeconds(0.1f);
                        // AllStamp is activated and initialized only when the user's dojo state
                        // has FinishFloor set; otherwise the sequence goes straight on to the
                        // confirm button.
                        Logic.NFeature.NProperty.ThemaDungeon dungeonFeature = Logic.Static.Entity.User.ThemaDungeon;
                        if (dungeonFeature.MulungDojo.FinishFloor == true)
                        {
                            this.AllStamp.gameObject.SetActive(true);
                            this.AllStamp.Initialize();
                        }
                        
                        yield return new WaitForSeconds(0.5f);
                        ConfirmButton.gameObject.SetActive(true);
                    }

                    public override void SetBackButton()
                    {
                        StackBackButton.Push(ConfirmButton);
                    }

                    public override void SetTutorial() { }
                }

                public class MulungDojoTicketLackPopup : IControl
                {
                    public CUIText TextMessage;
                    public CUIButton BtnCancel;
                    public CUIButton BtnConfirm;

                    public override void SetBackButton()
                    {
                        StackBackButton.Push(BtnCancel);
                    }
                }

                public class RoundTitle : IControl
                {
                    public CUISpriteAnim ScrollAnim;
                    /// <summary>
                    /// listRound needs at least five entries, and listTens and listUnits need an
                    /// entry at every digit index Show can produce, because Show_Co indexes them
                    /// directly.
                    /// </summary>
                    public List<TweenScale> listRound = new List<TweenScale>();
                    public List<TweenScale> listTens = new List<TweenScale>();
                    public List<TweenScale> listUnits = new List<TweenScale>();

                    /// <summary>
                    /// Show splits the floor into these digits, and Show_Co reads them later.
                    /// </summary>
                    private int tens;
                    private int units;

                    /// <summary>
                    /// Floor 0 shows nothing. Any other floor is split into decimal digits, for
                    /// example 27 gives tens 2 and units 7. Every digit object is hidden before the
                    /// coroutine reveals the chosen ones. A floor of 100 or more gives a tens index
                    /// of 10 or higher.
                    /// </summary>
                    public void Show(int floor)
                    {
                        if (floor == 0)
                        {
                            return;
                        }
                        this.tens = floor / 10;
                        this.units = floor % 10;
                        foreach (var item in listRound)
                        {
                            item.gameObject.SetActive(false);
                        }
                        foreach (var item in listTens)
                        {
                            item.gameObject.SetActive(false);
                        }
                        foreach (var item in listUnits)
                        {
                            item.gameObject.SetActive(false);
                        }
                        StartCoroutine(Show_Co());
                    }

                    private IEnumerator Show_Co()
                    {
                        // Waits frame by frame until the scroll animation reports IsFinished, then
                        // pauses 0.3 s before anything appears.
                        ScrollAnim.Initialize();
                        
                        while (ScrollAnim.IsFinished == false)
                        {
                            yield return null;
                        }

                        yield return new WaitForSeconds(0.3f);

                        // The five round objects appear 0.1 s apart, then the tens digit and then
                        // the units digit, which shows 0.6 s after the first round object and is
                        // held for 1 s.
                        this.listRound[0].gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.1f);

                        this.listRound[1].gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.1f);

                        this.listRound[2].gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.1f);

                        this.listRound[3].gameObject.SetActive(true);
                        yield return new WaitForSeconds(0.1f);

                        this.listRound[4].gameObject.SetActive(true);    
                        yield return new WaitForSeconds(0.1f);

                        this.listTens[tens].gameObject.SetActive(true);    
                        yield return new WaitForSeconds(0.1f);

                        this.listUnits[units].gameObject.SetActive(true); 
                        yield return new WaitForSeconds(1f);

                        // The object is hidden, the loader unloads the field scene's RoundTitle,
                        // and the reference is cleared, so the scene holds no round title after
                        // this.
                        this.gameObject.SetActive(false);
                        var scene = NGameObject.NObject.Static.Instance.Field;
                        NGameProcess.NField.NFunction.NResource.NUI.Loader<NGameObject.NObject.NField.NControl.NThemaDungeon.NMulungDojo.RoundTitle>.Unload(scene.RoundTitle);
                        scene.RoundTitle = null;

                        yield break;
                    }

                    public override void SetBackButton()
                    {
                    }

                    public override void SetTutorial() { }
                }
            }
        }
    }
}
