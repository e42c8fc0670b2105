/*
 * Shows buffs in a fixed list of slots. SetSlot puts a buff into the slot chosen by its Index,
 * sets the icon and, for attack-counter buffs, shows the remaining count. Unity calls Update each
 * frame, which forwards to every Slot to refresh the counter and a slider that fills as a timed
 * buff runs out. Initialize resets all slots to a blank icon, no buff, an empty slider and a
 * hidden counter.
 */
using System;
using System.Collections.Generic;

namespace UIBase.NHud
{
  /// <summary>
  /// プレイヤー下部のバフスロット
  /// SelfPlayer ZenreRoBuffManager で管理しているBuffに合わせてスロットを更新
  /// </summary>
  public class DebuffStatus : IHud
  {
// SLOT
    [Serializable]
    public class Slot
    {
      /// <summary>
      /// スロットに適用しているバフ情報
      /// </summary>
      public NGameObject.NObject.NField.NAgent.BuffManager.Buff Buff { get; set; }

      /// <summary>
      /// スロットのアイコン(CUISprite)
      /// </summary>
      public UIBase.NComponent.CUISprite Icon;

      /// <summary>
      /// スロットの使用アイテムのアイコン(CUIItemIcon)
      /// </summary>
      public UIBase.NComponent.CUIItemIcon ItemIcon;

      /// <summary>
      /// バフ残り時間状況のスライダーコンポーネント
      /// </summary>
      public UIBase.NComponent.CUISlider Slider;

      /// <summary>
      /// テスト用の表示テキスト
      /// </summary>
      public UILabel label;

      /// <summary>
      /// 更新周期[tick]。この周期に満たない場合は再描画を行わない
      /// </summary>
      public long UpdatePeriodTick;
      /// <summary>最終バフ残り時間状況再表示時刻 [tick]</summary>
      long lastUpdateTick;

      /// <summary>攻撃残回数のカウンターコンポーネント</summary>
      public UIBase.NComponent.CUIText Counter;

			/// <summary>
			/// スロットの初期化を行います.
			/// </summary>
      public void Initialize()
      {
        Icon.SetSprite("blank64", false);
        Buff = null;
        Slider.SetValue(0.0f);
				// The counter stays hidden until SetSlot receives an attack-counter buff.
				this.Counter.gameObject.SetActive(false);
      }
      /// <summary>
      /// 毎フレーム呼ばれる更新処理の登録
      /// </summary>
      public void Update()
      {
        // Empty slots do nothing. For a filled slot, the counter text is rewritten every frame,
        // even when the counter object is hidden.
        if (Buff == null) {
          return;
        }

				// 攻撃回数
				this.Counter.SetText((long)Buff.LogicBuff.AttackCounter, false);

				// 残り時間
				if( Buff.LogicBuff.Unlimited ) {
					// Unlimited buffs have no end time, so the slider is not touched here.
					return;
				}
				long allTime  = (long)(Buff.LogicBuff.EndTick  - Buff.LogicBuff.StartTick);
				long limitedTime = (long)(Buff.LogicBuff.EndTick - Logic.Static.Entity.ServerTick);
				// The rate is the share of the buff's span that has elapsed. Start 1000, end 2000
				// and server tick 1250 give limitedTime 750 and rate 0.25. Once the server tick
				// leaves the span, the rate is clamped to the range 0 to 1.
				float rate = 1.0f - ( ((float)limitedTime) / ((float)allTime) );
				if( rate < 0.0f ) {
					rate = 0.0f;
				}else if(rate > 1.0f ) {
					rate = 1.0f;
				}

        // Redraw is throttled: the slider moves only after at least UpdatePeriodTick ticks have
        // passed since the last redraw, and lastUpdateTick starts at 0.
        if (((long)Logic.Static.Entity.ServerTick - lastUpdateTick) < UpdatePeriodTick) {
          return;
        }
        lastUpdateTick = (long)Logic.Static.Entity.ServerTick;

        Slider.SetValue(rate);
      }
    }

    // INITIALIZE
    /// <summary>
    /// 使用するスロットのリスト
    /// </summary>
    public List<Slot> SlotList;

    public DebuffStatus() : base()
    {
    }

    /// <summary>
    /// 指定したスロット番号に対応するスロットを参照する
    /// </summary>
    /// <param name="index">スロット配置番号</param>
    /// <returns>存在しない場合はNull</returns>
    public DebuffStatus.Slot GetSlot(int index)
    {
      // An index at or past the end of SlotList returns null.
      if (index >= SlotList.Count)
      {
        return null;
      }
      return SlotList[index];
    }

    /// <summary>
    /// 指定したバフ情報を対応するスロットにセットする
    /// </summary>
    public void SetSlot(NGameObject.NObject.NField.NAgent.BuffManager.Buff buff)
    {
      // A buff whose Index has no slot is ignored.
      Slot slot = GetSlot(buff.Index);
      if (slot == null)
      {
        return;
      }
      slot.Buff = buff;
      slot.Icon.Sprite.spriteName = buff.StackFlyweight.IconName;
			slot.Icon.Sprite.color = UnityEngine.Color.white;

			// 攻撃回数
			if( slot.Buff.LogicBuff.isAttackCounterBuff ) {
        slot.Counter.gameObject.SetActive(true);
				slot.Counter.SetText((long)slot.Buff.LogicBuff.AttackCounter, false);

				// 残り時間が表示できないバフは、Sliderを0埋めにしておく
				if( slot.Buff.LogicBuff.Unlimited ) {
					slot.Slider.SetValue(0.0f);
				}
			}
    }

    /// <summary>
    /// 使用しているスロットの初期化
    /// </summary>
    public void Initialize()
    {
      foreach (Slot slot in SlotList)
      {
        slot.Initialize();
      }
    }

    /// <summary>
    /// 毎フレーム呼ばれる更新処理の登録
    /// </summary>
    void Update()
    {
      // Slot is a plain serializable class rather than a component, so Unity never calls its
      // Update; this loop is what drives every slot each frame.
      foreach (Slot slot in SlotList)
      {
        slot.Update();
      }
    }
  }
}
