/*
 * Holds the character customization dialog: gender, random, confirm and cancel buttons, per-part
 * select buttons and texts, and for each part a list of table entries plus a current offset into
 * it. UpdateCustomItemIndex turns those offsets into the table index of each chosen entry and
 * stores them in CustomItem. The lists and offsets must therefore be set before it runs.
 * SelectButtonType names eight parts, the select arrays hold five and CustomItemIndex carries ten.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UIBase.NComponent;
using Logic.NTable.NFlyweight.NCustomize;

namespace NGameObject.NControl.NCharacterCreate
{
  public class CustomizeDialog : MonoBehaviour
  {
    /// <summary>
    /// One table index per part; a part whose offset is past the end of its list keeps 0.
    /// </summary>
    public struct CustomItemIndex
    {
      public UInt16 Body;
      public UInt16 Face;
      public UInt16 Hair;
      public UInt16 HairColor;
      public UInt16 Cloth;
      public UInt16 Top;
      public UInt16 Bottom;
      public UInt16 Shoes;
      public UInt16 LensColor;
      public UInt16 Ear;
    }

    public enum SelectButtonType
    {
      Body = 0,
      Face = 1,
      Hair = 2,
      HairColor = 3,
      Cloth = 4,
      Top = 5,
      Bottom = 6,
      Shoes = 7,
    }

    public CUIButton MaleButton;
    public CUIButton FemaleButton;
    public CUIButton RandomButton;
    /// <summary>
    /// A struct field, so reading it into a variable copies it, and edits to that copy leave the
    /// dialog's value unchanged.
    /// </summary>
    public CustomItemIndex CustomItem;
    public CUIButton ConfirmButton;
    public CUIButton CancelButton;
    public TweenPosition TwinPosition;
    public UIPanel Panel;

    public readonly Color COLOR_BASIC = new Color32(98, 54, 7, 255);
    public readonly Color COLOR_ACTIVE = new Color32(224, 0, 0, 255);

    // 선택버튼 
    public CUIButton[] SelectPrevButton = new CUIButton[CUSTOMLISTCOUNT];
    public CUIButton[] SelectNextButton = new CUIButton[CUSTOMLISTCOUNT];

    // 선택버튼 텍스트 ( CUSTOM_BODY .. ) 
    public CUIText[] SelectTitleText = new CUIText[CUSTOMLISTCOUNT];

    // 선택 텍스트 ( var/ 없음 )
    public CUIText[] SelectText = new CUIText[CUSTOMLISTCOUNT];

    // Per-part select buttons and choice texts, for the part handlers (BodyPrev .. ClothNext).
    public CUIButton BodyPrevButton, BodyNextButton, FacePrevButton, FaceNextButton, HairPrevButton, HairNextButton;
    public CUIButton HairColorPrevButton, HairColorNextButton, ClothPrevButton, ClothNextButton;
    public CUIText BodyText, FaceText, HairText, HairColorText, ClothText;


    // 성별
    public Logic.NTable.NFlyweight.NStatic.Gender.Flyweight GenderFlyweight { get; set; }

    // 커스터마이징 Set
    public ClientLogic.Table.NFlyweight.NCustomize.CustomizeSet.Flyweight CustomizeSetFlyweight { get; set; }


    // 커스터마이징 테이블 순번
    public int BodyOffset { get; set; }
    public int FaceOffset { get; set; }
    public int HairOffset { get; set; }
    public int HairColorOffset { get; set; }
    public int ClothOffset { get; set; }
    public int TopOffset { get; set; }
    public int BottomOffset { get; set; }
    public int ShoesOffset { get; set; }
    public int LensColorOffset { get; set; }
    public int EarOffset { get; set; }

    // 커스터마이징 자료구조
    public List<Body.BinaryFlyweight> BodyList { get; set; }
    public List<Face.BinaryFlyweight> FaceList { get; set; }
    public List<Hair.BinaryFlyweight> HairList { get; set; }
    public List<HairColor.Flyweight> HairColorList { get; set; }
    public List<Cloth.Flyweight> ClothList { get; set; }
    public List<Cloth.Flyweight> TopList { get; set; }
    public List<Cloth.Flyweight> BottomList { get; set; }
    public List<Shoes.Flyweight> ShoesList { get; set; }
    public List<LensColor.Flyweight> LensColorList { get; set; }
    public List<Ear.BinaryFlyweight> EarList { get; set; }


    /// <summary>
    /// Not readonly, so changing it before a dialog is created changes the size of that dialog's
    /// three select arrays; existing arrays keep their size.
    /// </summary>
    public static int CUSTOMLISTCOUNT = 5;
    public void UpdateCustomItemIndex()
    {
      // A new struct resets every part to 0 first, so a part skipped below never keeps an index
      // from an earlier call.
      CustomItem = new CustomItemIndex();
      // With 4 bodies, offsets 0 to 3 read an entry and 4 leaves Body at 0.
      if (this.BodyOffset < this.BodyList.Count)
      {
        CustomItem.Body = this.BodyList[this.BodyOffset].Index;
      }
      if (this.FaceOffset < this.FaceList.Count)
      {
        CustomItem.Face = this.FaceList[this.FaceOffset].Index;
      }
      if (this.HairOffset < this.HairList.Count)
      {
        CustomItem.Hair = this.HairList[this.HairOffset].Index;
      }
      if (this.HairColorOffset < this.HairColorList.Count)
      {
        // Hair colour, cloth, top, bottom, shoes and lens entries give Index through Value, while
        // body, face, hair and ear entries give it directly.
        CustomItem.HairColor = this.HairColorList[this.HairColorOffset].Index.Value;
      }
      if (this.ClothOffset < this.ClothList.Count)
      {
        CustomItem.Cloth = this.ClothList[this.ClothOffset].Index.Value;
      }
      if (this.TopOffset < this.TopList.Count)
      {
        CustomItem.Top = this.TopList[this.TopOffset].Index.Value;
      }
      if (this.BottomOffset < this.BottomList.Count)
      {
        CustomItem.Bottom = this.BottomList[this.BottomOffset].Index.Value;
      }
      if (this.ShoesOffset < this.ShoesList.Count)
      {
        CustomItem.Shoes = this.ShoesList[this.ShoesOffset].Index.Value;
      }
      if (this.LensColorOffset < this.LensColorList.Count)
      {
        CustomItem.LensColor = this.LensColorList[this.LensColorOffset].Index.Value;
      }
      if (this.EarOffset < this.EarList.Count)
      {
        CustomItem.Ear = this.EarList[this.EarOffset].Index;
      }
    }
  }
}
