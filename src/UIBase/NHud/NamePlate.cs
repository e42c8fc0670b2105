/*
 * Draws a name inside a three-part frame. SetName writes the text and colour at font size 16,
 * sizes the centre frame to the label width plus 10, and moves the left and right pieces to the
 * centre's edges at the given Y offsets. Empty text hides the three frame parts but leaves the
 * label as it was. The public colours are ready-made values for callers.
 */
using System;
using UnityEngine;

namespace UIBase.NHud
{
  /// <summary>
  /// PC/NPCの名前表示を司るクラス
  /// </summary>
  public class NamePlate : IHud
  {
    /// <summary>名前表示コンポーネント</summary>
    public UIBase.NComponent.CUIText Name;
    public UIBase.NComponent.CUISprite FrameWest;
    public UIBase.NComponent.CUISprite FrameCenter;
    public UIBase.NComponent.CUISprite FrameEast;

    public readonly Color32 Red = Color.red;
    public readonly Color32 Orange = new Color32(255, (byte)128, (byte)0, (byte)255);
    public readonly Color32 Green = Color.green;
    public readonly Color32 Grey = Color.grey;
    public readonly Color32 White = Color.white;

		// NPCネームプレートの色が不正解だったので、修正
		// NPC Yellow(254, 254, 0) NPCの名前表示色(UnityColorPicker Web color #fefe00)
    public readonly Color32 NPC_YELLOW = new Color32(254, 254, 0, (byte)255);

    /// <summary>
    /// ネームプレート表示文字列、テキスト色の設定
    /// </summary>
    /// <param name="text">ネームプレートに表示する文字列、空文字ならば非表示</param>
    /// <param name="frameWestOffsetY">左フレームのオフセットY座標</param>
    /// <param name="frameEastOffsetY">右フレームのオフセットY座標</param>
    public void SetName(string text, Color32 textColor, int frameWestOffsetY, int frameEastOffsetY)
    {
      // 非表示
      if (text.Equals(string.Empty) == true)
      {
        this.FrameWest.gameObject.SetActive(false);
        this.FrameCenter.gameObject.SetActive(false);
        this.FrameEast.gameObject.SetActive(false);
        return;
      }
      this.FrameWest.gameObject.SetActive(true);
      this.FrameCenter.gameObject.SetActive(true);
      this.FrameEast.gameObject.SetActive(true);

      this.Name.SetText(text, false);
      this.Name.SetColor(textColor);
      this.Name.Label.fontSize = 16;

      // The width is read after the text and size are set. A label width of 90 gives a centre of
      // 100, so West sits at x -50 and East at x 50.
      int centerFrameWidth = this.Name.Label.width + 10;
      int centerFrameHeight = this.FrameCenter.Sprite.height;
      this.FrameCenter.Sprite.SetDimensions(centerFrameWidth, centerFrameHeight);

      // Name.LabelのAlpha値を変更すると、FrameCenter以下も変更されるため、変更は避ける
      int halfFrameCenterWidth = centerFrameWidth / 2;
      UnityEngine.Vector2 pos = this.FrameWest.transform.localPosition;
      pos.x = (-1 * halfFrameCenterWidth);
      pos.y = frameWestOffsetY;
      this.FrameWest.transform.localPosition = pos;

      // East, FrameWestの可変スプライト幅取得後に、Y座標の設定を行う
      pos = this.FrameEast.transform.localPosition;
      pos.x = halfFrameCenterWidth;
      pos.y = frameEastOffsetY;
      this.FrameEast.transform.localPosition = pos;
    }
  }
}
