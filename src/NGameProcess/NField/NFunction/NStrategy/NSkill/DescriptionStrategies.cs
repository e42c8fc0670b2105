/*
 * Builds rows of a skill description list, with one strategy class for each described value, and
 * each class named by a literal Type string. AddContents reads a value from the skill's
 * BinaryFlyweight, and most classes also read the same value from prevflyweight to compare them.
 * If there is no previous value, or it is equal, the value is appended after the localized message
 * in the normal text; otherwise the value alone goes into the current text. The indirect-hit
 * classes find a hit by stateOrder and hitOrder, follow its indirect result, then pick sub-hits by
 * subHitOrder. The option classes hand both options to CommonOption.BuildDescription instead.
 */
namespace NGameProcess.NField.NFunction.NStrategy.NSkill;

using System;
using System.Text;
using NGameObject.NControl.NSkillPopup;
using Swift.Infra.Basis;
using Swift.Infra.NFlyweight;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using UIBase.NObject.NList;
using BinaryFlyweight = ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill.BinaryFlyweight;
using ClientLogic.Table.NFlyweight.NLanguage;
using StateElement = Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement;
using Logic.NTable.NSubFlyweight;
using Result = Logic.NTable.NFlyweight.NBattle.NResult.Result;

/// <summary>
/// 일반적인 Description
/// </summary>
class NormalDescription : IDescription, IStrategy
{
  public NormalDescription()
  {
  }

  /// <summary>
  /// Returns the class name as a literal, the pattern every strategy below follows; the string and
  /// the class name are kept equal only by hand.
  /// </summary>
  public string Type
  {
    get
    {
      return "NormalDescription";
    }
  }

  /// <summary>
  /// Adds one row holding only the localized text for languageCode. No value is read from either
  /// flyweight, so nothing is compared with prevflyweight. The other parameters belong to the
  /// shared signature and are not read here.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    // The row is added to the list before its text is set, and the added UI item is cast to
    // DescriptionListItem to receive that text.
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    normalSb.Append(message);

    // SetNormalMessageContents takes a single string, unlike SetNormalContents used by the other
    // strategies, which takes separate normal and current texts.
    descriptionListItem.SetNormalMessageContents(item, normalSb.ToString());
  }
}

/// <summary>
/// 공격자의 현재 데미지
/// </summary>
class HitSumCalculateAttackDamageMinimum : IDescription, IStrategy
{
  public HitSumCalculateAttackDamageMinimum()
  {
  }

  public string Type
  {
    get
    {
      return "HitSumCalculateAttackDamageMinimum";
    }
  }

  /// <summary>
  /// Adds a row only when the current flyweight has active data. The summed minimum damage goes to
  /// the normal text when the previous level has no active data or the same sum, and to the current
  /// text when the sums differ.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    int sumDamageMinimum = 0;
    // A false result means a null flyweight or one without active data; no row is added then, so
    // the number of rows depends on the data.
    bool result = this.GetHitSumCalculateAttackDamageMinimum(
      flyweight, out sumDamageMinimum);

    if (result == false)
    {
      return;
    }

    // The message is looked up only after the value is known to exist, so a missing value costs no
    // lookup and adds no row.
    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    StringBuilder currentSb = new StringBuilder();

    normalSb.Append(message);

    // The previous level is summed the same way so the two totals can be compared.
    int comparisonSumDamageMinimum = 0;
    result = this.GetHitSumCalculateAttackDamageMinimum(
      prevflyweight, out comparisonSumDamageMinimum);

    // With no previous data, the sum is shown after the message as an unchanged value, and the
    // current text stays empty.
    if (result == false)
    {
      normalSb.Append(sumDamageMinimum.ToString());

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    // Equal sums are treated the same as missing previous data.
    if (sumDamageMinimum == comparisonSumDamageMinimum)
    {
      normalSb.Append(sumDamageMinimum.ToString());

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    // The sums differ, so the value goes only into the current text and the normal text keeps just
    // the message.
    currentSb.Append(sumDamageMinimum.ToString());

    descriptionListItem.SetNormalContents(
      item, normalSb.ToString(), currentSb.ToString());
  }

  /// <summary>
  /// Sums DamageMinimum over every hit of every active state, without filtering by order; hits with
  /// no attack calculation add nothing. Example: attack hits of 10 and 15 plus a buff-only hit give
  /// 25. It returns true even when no hit carries an attack, yielding 0.
  /// </summary>
  private bool GetHitSumCalculateAttackDamageMinimum(
    BinaryFlyweight flyweight,
    out int sumDamageMinimum)
  {
    sumDamageMinimum = 0;

    if (flyweight == null)
    {
      return false;
    }

    if (flyweight.Logic.Active.Null == true)
    {
      return false;
    }

    foreach (StateElement stateElement in flyweight.Logic.Active.State)
    {
      foreach (Result.BinaryFlyweight.HitElement hitElement in stateElement.Result.Hit)
      {
        if (hitElement.Calculate.Attack == null)
        {
          continue;
        }

        sumDamageMinimum += hitElement.Calculate.Attack.DamageMinimum;
      }
    }

    return true;
  }
}

/// <summary>
/// 간접타격의 공격자의 비율 데미지.
/// </summary>
class IndirectHitCalculateAttackDamagePermill : IDescription, IStrategy
{
  public IndirectHitCalculateAttackDamagePermill()
  {
  }

  public string Type
  {
    get
    {
      return "IndirectHitCalculateAttackDamagePermill";
    }
  }

  /// <summary>
  /// Shows the damage permill of one sub-hit inside an indirect hit, written with one decimal and a
  /// percent sign. It is marked as changed when its raw value differs from the previous level.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    Permill damagePermill = null;
    // No row is added unless the sub-hit at stateOrder, hitOrder and subHitOrder has an attack
    // calculation.
    bool result = this.GetIndirectHitCalculateAttackDamageType(
      flyweight, stateOrder, hitOrder, subHitOrder, out damagePermill);

    if (result == false)
    {
      return;
    }

    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    StringBuilder currentSb = new StringBuilder();

    normalSb.Append(message);

    // Example: a RawValue of 800 gives 0.8f, which is later rounded to one decimal and written as
    // "0.8%".
    float currentDamagePermill = damagePermill.RawValue / 1000.0f; // 0.8 형태로 수치화된 퍼밀
    Permill comparisonDamagePermill = null;
    result = this.GetIndirectHitCalculateAttackDamageType(
      prevflyweight, stateOrder, hitOrder, subHitOrder, out comparisonDamagePermill);

    if (result == false)
    {
      // Math.Round here widens the float to double and rounds to one decimal using the default
      // to-even midpoint rule.
      normalSb.Append(Math.Round(currentDamagePermill, 1) + "%");

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    // Raw values are compared, not the rounded text, so 801 and 800 both display "0.8%" yet the
    // row still lands in the current text.
    if (damagePermill.RawValue == comparisonDamagePermill.RawValue)
    {
      normalSb.Append(Math.Round(currentDamagePermill, 1) + "%");

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    currentSb.Append(Math.Round(currentDamagePermill, 1) + "%");

    descriptionListItem.SetNormalContents(
      item, normalSb.ToString(), currentSb.ToString());
  }

  /// <summary>
  /// Finds the value in two stages. First it finds the hit matching stateOrder and hitOrder that
  /// has an indirect calculation; then it finds the sub-hit matching subHitOrder inside that
  /// indirect result.
  /// </summary>
  private bool GetIndirectHitCalculateAttackDamageType(
    BinaryFlyweight flyweight,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    out Swift.Infra.Basis.Permill damagePermill)
  {
    damagePermill = null;

    if (flyweight == null)
    {
      return false;
    }

    if (flyweight.Logic.Active.Null == true)
    {
      return false;
    }

    Result.BinaryFlyweight indirectResult = null;

    foreach (StateElement stateElement in flyweight.Logic.Active.State)
    {
      if (stateOrder != stateElement.Order)
      {
        continue;
      }

      // The break below leaves only this inner loop, so the outer loop keeps scanning. If several
      // states share stateOrder, the last one with a matching indirect hit decides indirectResult.
      foreach (Result.BinaryFlyweight.HitElement hitElement in stateElement.Result.Hit)
      {
        if (hitOrder != hitElement.Order)
        {
          continue;
        }

        if (hitElement.Calculate.Indirect == null)
        {
          continue;
        }

        indirectResult = hitElement.Calculate.Indirect.Result;
        break;
      }
    }

    if (indirectResult == null)
    {
      return false;
    }

    // Only the first sub-hit whose order equals subHitOrder is used, as the note below states.
    foreach (Result.BinaryFlyweight.HitElement hitElement in indirectResult.Hit)
    {
      if (subHitOrder != hitElement.Order)
      {
        continue;
      }

      // Unlike the minimum-damage lookup, a matching sub-hit without an attack calculation ends
      // the search with false instead of trying later sub-hits.
      if (hitElement.Calculate.Attack == null)
      {
        return false;
      }

      damagePermill = hitElement.Calculate.Attack.DamagePermill;

      // 공격 계산 함수들이 여러개 존재할 수 있으나
      // 한 element에는 하나의 공격 계산 함수만 존재한다.
      break;
    }

    // False is also returned when no sub-hit matches subHitOrder, since damagePermill then keeps
    // its initial value.
    return damagePermill != null;
  }
}

/// <summary>
/// 간접적 타격의 공격자의 데미지 형태
/// </summary>
class IndirectHitCalculateAttackDamageType : IDescription, IStrategy
{
  public IndirectHitCalculateAttackDamageType()
  {
  }

  public string Type
  {
    get
    {
      return "IndirectHitCalculateAttackDamageType";
    }
  }

  /// <summary>
  /// Shows the damage type of one indirect sub-hit as localized text; changed and unchanged are
  /// decided by comparing those localized strings.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    string currentDamageTypeMessage = string.Empty;
    bool result = this.GetIndirectHitCalculateAttackDamageType(
      flyweight, languageCode, stateOrder, hitOrder, subHitOrder, out currentDamageTypeMessage);

    if (result == false)
    {
      return;
    }

    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    StringBuilder currentSb = new StringBuilder();

    normalSb.Append(message);

    string comparisonDamageTypeMessage = string.Empty;
    result = this.GetIndirectHitCalculateAttackDamageType(
      prevflyweight, languageCode, stateOrder, hitOrder, subHitOrder, out comparisonDamageTypeMessage);

    if (result == false)
    {
      normalSb.Append(currentDamageTypeMessage);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    // Equals compares ordinal text, so two different damage types that localize to the same text
    // count as unchanged.
    if (currentDamageTypeMessage.Equals(comparisonDamageTypeMessage))
    {
      normalSb.Append(currentDamageTypeMessage);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    currentSb.Append(currentDamageTypeMessage);

    descriptionListItem.SetNormalContents(
      item, normalSb.ToString(), currentSb.ToString());
  }

  /// <summary>
  /// Uses the same two-stage lookup as the permill strategy, but turns the sub-hit's DamageType
  /// into a message key and returns the localized text.
  /// </summary>
  private bool GetIndirectHitCalculateAttackDamageType(
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    out string damageTypeMessage)
  {
    damageTypeMessage = string.Empty;

    if (flyweight == null)
    {
      return false;
    }

    if (flyweight.Logic.Active.Null == true)
    {
      return false;
    }

    Result.BinaryFlyweight indirectResult = null;

    foreach (StateElement stateElement in flyweight.Logic.Active.State)
    {
      if (stateOrder != stateElement.Order)
      {
        continue;
      }

      foreach (Result.BinaryFlyweight.HitElement hitElement in stateElement.Result.Hit)
      {
        if (hitOrder != hitElement.Order)
        {
          continue;
        }

        if (hitElement.Calculate.Indirect == null)
        {
          continue;
        }

        indirectResult = hitElement.Calculate.Indirect.Result;
        break;
      }
    }

    if (indirectResult == null)
    {
      return false;
    }

    string damageType = string.Empty;

    // If no sub-hit matches subHitOrder, damageType stays empty and the method still returns true,
    // so the key built below ends with the dot.
    foreach (Result.BinaryFlyweight.HitElement hitElement in indirectResult.Hit)
    {
      if (subHitOrder != hitElement.Order)
      {
        continue;
      }

      if (hitElement.Calculate.Attack == null)
      {
        return false;
      }

      damageType = hitElement.Calculate.Attack.DamageType;

      // 공격 계산 함수들이 여러개 존재할 수 있으나
      // 한 element에는 하나의 공격 계산 함수만 존재한다.
      break;
    }

    // The key is languageCode, a dot, then the damage type; for example, a code "Desc.Type" and a
    // type "Physical" give "Desc.Type.Physical".
    StringBuilder msgSb = new StringBuilder();
    msgSb.Append(languageCode);
    msgSb.Append(".");
    msgSb.Append(damageType);

    damageTypeMessage = Language.Static.Instance.GetMessage(msgSb.ToString());
    return true;
  }
}

/// <summary>
/// 간접 타격의 공격자 데미지 최솟값.
/// </summary>
class IndirectHitCalculateAttackDamageMinimum : IDescription, IStrategy
{
  public IndirectHitCalculateAttackDamageMinimum()
  {
  }

  public string Type
  {
    get
    {
      return "IndirectHitCalculateAttackDamageMinimum";
    }
  }

  /// <summary>
  /// Shows the summed minimum damage of the sub-hits that share subHitOrder within one indirect
  /// hit. It is compared with the previous level the same way as in the other numeric strategies.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    int sumDamageMinimum = 0;
    bool result = this.GetIndirectHitCalculateAttackDamageMinimum(
      flyweight, stateOrder, hitOrder, subHitOrder, out sumDamageMinimum);

    if (result == false)
    {
      return;
    }

    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    StringBuilder currentSb = new StringBuilder();

    normalSb.Append(message);

    int comparisonSumDamageMinimum = 0;
    result = this.GetIndirectHitCalculateAttackDamageMinimum(
      prevflyweight, stateOrder, hitOrder, subHitOrder, out comparisonSumDamageMinimum);

    if (result == false)
    {
      normalSb.Append(sumDamageMinimum.ToString());

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    if (sumDamageMinimum == comparisonSumDamageMinimum)
    {
      normalSb.Append(sumDamageMinimum.ToString());

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    currentSb.Append(sumDamageMinimum.ToString());

    descriptionListItem.SetNormalContents(
      item, normalSb.ToString(), currentSb.ToString());
  }

  /// <summary>
  /// Locates the indirect result by stateOrder and hitOrder, then adds the DamageMinimum of every
  /// sub-hit whose order equals subHitOrder. There is no break, so duplicate orders are summed.
  /// Example: two sub-hits of order 1 with minimums 30 and 20 give 50.
  /// </summary>
  private bool GetIndirectHitCalculateAttackDamageMinimum(
    BinaryFlyweight flyweight,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    out int sumDamageMinimum)
  {
    sumDamageMinimum = 0;

    if (flyweight == null)
    {
      return false;
    }

    if (flyweight.Logic.Active.Null == true)
    {
      return false;
    }

    Result.BinaryFlyweight indirectResult = null;

    foreach (StateElement stateElement in flyweight.Logic.Active.State)
    {
      if (stateOrder != stateElement.Order)
      {
        continue;
      }

      foreach (Result.BinaryFlyweight.HitElement hitElement in stateElement.Result.Hit)
      {
        if (hitOrder != hitElement.Order)
        {
          continue;
        }

        if (hitElement.Calculate.Indirect == null)
        {
          continue;
        }

        indirectResult = hitElement.Calculate.Indirect.Result;
        break;
      }
    }

    if (indirectResult == null)
    {
      return false;
    }

    foreach (Result.BinaryFlyweight.HitElement hitElement in indirectResult.Hit)
    {
      if (subHitOrder != hitElement.Order)
      {
        continue;
      }

      // A sub-hit without an attack is skipped. When nothing matches, the method returns true with
      // 0, so a row showing 0 is still added.
      if (hitElement.Calculate.Attack == null)
      {
        continue;
      }

      sumDamageMinimum += hitElement.Calculate.Attack.DamageMinimum;
    }

    return true;
  }
}

/// <summary>
/// 간접 타격 전체의 공격자 데미지 최솟값 합계.
/// </summary>
class IndirectHitSumCalculateAttackDamageMinimum : IDescription, IStrategy
{
  public IndirectHitSumCalculateAttackDamageMinimum()
  {
  }

  public string Type
  {
    get
    {
      return "IndirectHitSumCalculateAttackDamageMinimum";
    }
  }

  /// <summary>
  /// Like the previous class, but sums over the whole indirect result, so subHitOrder is not passed
  /// to the lookup.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    int sumDamageMinimum = 0;
    bool result = this.GetIndirectHitSumCalculateAttackDamageMinimum(
      flyweight, stateOrder, hitOrder, out sumDamageMinimum);

    if (result == false)
    {
      return;
    }

    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    StringBuilder currentSb = new StringBuilder();

    normalSb.Append(message);

    int comparisonSumDamageMinimum = 0;
    result = this.GetIndirectHitSumCalculateAttackDamageMinimum(
      prevflyweight, stateOrder, hitOrder, out comparisonSumDamageMinimum);

    if (result == false)
    {
      normalSb.Append(sumDamageMinimum.ToString());

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    if (sumDamageMinimum == comparisonSumDamageMinimum)
    {
      normalSb.Append(sumDamageMinimum.ToString());

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    currentSb.Append(sumDamageMinimum.ToString());

    descriptionListItem.SetNormalContents(
      item, normalSb.ToString(), currentSb.ToString());
  }

  private bool GetIndirectHitSumCalculateAttackDamageMinimum(
    BinaryFlyweight flyweight,
    int stateOrder,
    int hitOrder,
    out int sumDamageMinimum)
  {
    sumDamageMinimum = 0;

    if (flyweight == null)
    {
      return false;
    }

    if (flyweight.Logic.Active.Null == true)
    {
      return false;
    }

    Result.BinaryFlyweight indirectResult = null;

    foreach (StateElement stateElement in flyweight.Logic.Active.State)
    {
      if (stateOrder != stateElement.Order)
      {
        continue;
      }

      foreach (Result.BinaryFlyweight.HitElement hitElement in stateElement.Result.Hit)
      {
        if (hitOrder != hitElement.Order)
        {
          continue;
        }

        if (hitElement.Calculate.Indirect == null)
        {
          continue;
        }

        indirectResult = hitElement.Calculate.Indirect.Result;
        break;
      }
    }

    if (indirectResult == null)
    {
      return false;
    }

    // Every sub-hit is counted regardless of its order; those without an attack calculation add
    // nothing.
    foreach (Result.BinaryFlyweight.HitElement hitElement in indirectResult.Hit)
    {
      if (hitElement.Calculate.Attack == null)
      {
        continue;
      }

      sumDamageMinimum += hitElement.Calculate.Attack.DamageMinimum;
    }

    return true;
  }
}

/// <summary>
/// 간접타격이 걸 버프의 지속시간
/// </summary>
class IndirectHitCalculateBuffTimeLength : IDescription, IStrategy
{
  public IndirectHitCalculateBuffTimeLength()
  {
  }

  public string Type
  {
    get
    {
      return "IndirectHitCalculateBuffTimeLength";
    }
  }

  /// <summary>
  /// Shows how long the buff applied by an indirect sub-hit lasts, converted to seconds and
  /// followed by a localized unit text.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    int timeLength = 0;
    bool result = this.GetIndirecthitCalculateBuffTimeLength(
      flyweight, stateOrder, hitOrder, subHitOrder, out timeLength);

    if (result == false)
    {
      return;
    }

    // 지속시간 (초)
    string secondMessage = Language.Static.Instance.GetMessage(
      "SkillDesc.Second");

    // The stored length is divided by 1000, so 2500 becomes 2.5 and the text reads 2.5 followed by
    // the unit message. StringBuilder formats the float with the current culture.
    float currentTimeLength = timeLength * 1.0f / 1000;

    StringBuilder secondSb = new StringBuilder();
    secondSb.Append(currentTimeLength);
    secondSb.Append(secondMessage);

    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    StringBuilder currentSb = new StringBuilder();

    normalSb.Append(message);

    int comparisonTimeLength = 0;
    result = this.GetIndirecthitCalculateBuffTimeLength(
      prevflyweight, stateOrder, hitOrder, subHitOrder,
      out comparisonTimeLength);

    if (result == false)
    {
      normalSb.Append(secondSb);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    // Raw lengths are compared, not the formatted text.
    if (timeLength == comparisonTimeLength)
    {
      normalSb.Append(secondSb);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    currentSb.Append(secondSb);

    descriptionListItem.SetNormalContents(
      item, normalSb.ToString(), currentSb.ToString());
  }

  /// <summary>
  /// Shares the two-stage lookup with the other indirect strategies, but reads the buff calculation
  /// instead of the attack.
  /// </summary>
  private bool GetIndirecthitCalculateBuffTimeLength(
    BinaryFlyweight flyweight,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    out int timeLength)
  {
    timeLength = 0;

    if (flyweight == null)
    {
      return false;
    }

    if (flyweight.Logic.Active.Null == true)
    {
      return false;
    }

    Result.BinaryFlyweight indirectResult = null;

    foreach (StateElement stateElement in flyweight.Logic.Active.State)
    {
      if (stateOrder != stateElement.Order)
      {
        continue;
      }

      foreach (Result.BinaryFlyweight.HitElement hitElement in stateElement.Result.Hit)
      {
        if (hitOrder != hitElement.Order)
        {
          continue;
        }

        if (hitElement.Calculate.Indirect == null)
        {
          continue;
        }

        indirectResult = hitElement.Calculate.Indirect.Result;
        break;
      }
    }

    if (indirectResult == null)
    {
      return false;
    }

    // The first sub-hit with subHitOrder and a buff supplies the length; sub-hits without a buff
    // are skipped. If none qualifies, timeLength stays 0 and true is still returned, giving a row
    // that reads 0 seconds.
    foreach (Result.BinaryFlyweight.HitElement hitElement in indirectResult.Hit)
    {
      if (subHitOrder != hitElement.Order)
      {
        continue;
      }

      if (hitElement.Calculate.Buff == null)
      {
        continue;
      }

      timeLength = hitElement.Calculate.Buff.TimeLength;

      // 공격 계산 함수들이 여러개 존재할 수 있으나
      // 한 element에는 하나의 공격 계산 함수만 존재한다.
      break;
    }

    return true;
  }
}

/// <summary>
/// 간접타격이 걸 버프옵션
/// </summary>
class IndirectHitCalculateBuffOption : IDescription, IStrategy
{
  public IndirectHitCalculateBuffOption()
  {
  }

  public string Type
  {
    get
    {
      return "IndirectHitCalculateBuffOption";
    }
  }

  /// <summary>
  /// Delegates row building to CommonOption.BuildDescription. Nothing is added when the current
  /// level has no buff option, while the previous option passed along may be null.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    Option option = this.GetOption(
      flyweight, stateOrder, hitOrder, subHitOrder);
    if (option == null)
    {
      return;
    }

    // The previous option is fetched with the same orders and is null when the previous level
    // lacks it.
    Option prevOption = this.GetOption(
      prevflyweight, stateOrder, hitOrder, subHitOrder);
    CommonOption.BuildDescription(listView, prevOption, option, languageCode);
  }

  /// <summary>
  /// Returns null at every failed step, so a null result covers missing data at any depth.
  /// </summary>
  private Option GetOption(
    BinaryFlyweight flyweight,
    int stateOrder,
    int hitOrder,
    int subHitOrder)
  {
    if (flyweight == null)
    {
      return null;
    }

    if (flyweight.Logic.Active.Null == true)
    {
      return null;
    }

    Result.BinaryFlyweight indirectResult = null;

    foreach (StateElement stateElement in flyweight.Logic.Active.State)
    {
      if (stateOrder != stateElement.Order)
      {
        continue;
      }

      foreach (Result.BinaryFlyweight.HitElement hitElement in stateElement.Result.Hit)
      {
        if (hitOrder != hitElement.Order)
        {
          continue;
        }

        if (hitElement.Calculate.Indirect == null)
        {
          continue;
        }

        indirectResult = hitElement.Calculate.Indirect.Result;
        break;
      }
    }

    if (indirectResult == null)
    {
      return null;
    }

    Option option = null;

    // Only the first sub-hit matching subHitOrder is examined; a missing buff or buff flyweight
    // there returns null at once.
    foreach (Result.BinaryFlyweight.HitElement hitElement in indirectResult.Hit)
    {
      if (subHitOrder != hitElement.Order)
      {
        continue;
      }

      if (hitElement.Calculate.Buff == null)
      {
        return null;
      }

      if (hitElement.Calculate.Buff.Flyweight == null)
      {
        return null;
      }

      // Takes the Option of the first process element only; an empty element list leaves option
      // null, so no row is built.
      foreach (var buffProcess in
        hitElement.Calculate.Buff.Flyweight.ProcesssElements)
      {
        option = buffProcess.Option;
        break;
      }

      break;
    }

    if (option == null)
    {
      return null;
    }

    return option;
  }
}

/// <summary>
/// 보조옵션
/// </summary>
class PassiveOption : IDescription, IStrategy
{
  public PassiveOption()
  {
  }

  public string Type
  {
    get
    {
      return "PassiveOption";
    }
  }

  /// <summary>
  /// Passes the passive option of the current and previous levels to CommonOption.BuildDescription.
  /// Nothing is added when the current level lacks passive data or its option is null.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    Option option = this.GetOption(flyweight);
    if (option == null)
    {
      return;
    }

    // prevflyweight may be null here; GetOption then returns null rather than reading from it.
    Option prevOption = this.GetOption(prevflyweight);
    CommonOption.BuildDescription(listView, prevOption, option, languageCode);
  }

  private Option GetOption(
    BinaryFlyweight flyweight)
  {
    if (flyweight == null)
    {
      return null;
    }

    if (flyweight.Logic.Passive.Null == true)
    {
      return null;
    }

    // May itself be null, which AddContents treats the same as missing passive data.
    return flyweight.Logic.Passive.Option;
  }
}

/// <summary>
/// 2번 점프 이동속도
/// </summary>
class SecondJumpMoveSpeed : IDescription, IStrategy
{
  /// <summary>
  /// 생성자
  /// </summary>
  public SecondJumpMoveSpeed()
  {
  }

  public string Type
  {
    get
    {
      return "SecondJumpMoveSpeed";
    }
  }

  /// <summary>
  /// Shows the second jump move speed and compares it with the previous level. It returns without a
  /// row when the current level has no second jump data.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    // flyweight must be non-null here, since it is read without a null test.
    if (flyweight.Logic.SecondJump.Null == true)
    {
      return;
    }

    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    StringBuilder currentSb = new StringBuilder();

    normalSb.Append(message);

    if (prevflyweight == null)
    {
      normalSb.Append(flyweight.Logic.SecondJump.Normal.MoveSpeed);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    // A previous level without second jump data counts as no previous value, so the speed is shown
    // as unchanged.
    if (prevflyweight.Logic.SecondJump.Null == true)
    {
      normalSb.Append(flyweight.Logic.SecondJump.Normal.MoveSpeed);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    if (flyweight.Logic.SecondJump.Normal.MoveSpeed ==
      prevflyweight.Logic.SecondJump.Normal.MoveSpeed)
    {
      normalSb.Append(flyweight.Logic.SecondJump.Normal.MoveSpeed);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    // Only a differing speed moves the value into the current text.
    currentSb.Append(flyweight.Logic.SecondJump.Normal.MoveSpeed);

    descriptionListItem.SetNormalContents(
      item, normalSb.ToString(), currentSb.ToString());
  }
}

/// <summary>
/// 2번 점프 마나 소모량
/// </summary>
class SecondJumpNeedMana : IDescription, IStrategy
{
  /// <summary>
  /// 생성자
  /// </summary>
  public SecondJumpNeedMana()
  {
  }

  public string Type
  {
    get
    {
      return "SecondJumpNeedMana";
    }
  }

  /// <summary>
  /// Follows the same pattern as the move speed strategy, applied to the mana cost of the second
  /// jump.
  /// </summary>
  public void AddContents(
    CUIListNew listView,
    bool current,
    bool baseDesc,
    BinaryFlyweight prevflyweight,
    BinaryFlyweight flyweight,
    string languageCode,
    int stateOrder,
    int hitOrder,
    int subHitOrder,
    int elementIndex,
    string skillCode)
  {
    if (flyweight.Logic.SecondJump.Null == true)
    {
      return;
    }

    string message = Language.Static.Instance.GetMessage(languageCode);

    ListItem item = new ListItem();
    UIListItem uiListItem = listView.Add(item, false);
    DescriptionListItem descriptionListItem = uiListItem as DescriptionListItem;

    StringBuilder normalSb = new StringBuilder();
    StringBuilder currentSb = new StringBuilder();

    normalSb.Append(message);

    // With no previous level, the mana cost is shown as unchanged.
    if (prevflyweight == null)
    {
      normalSb.Append(flyweight.Logic.SecondJump.NeedMana);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    if (prevflyweight.Logic.SecondJump == null)
    {
      normalSb.Append(flyweight.Logic.SecondJump.NeedMana);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    // Mana costs are compared directly; a difference puts the cost only in the current text.
    if (flyweight.Logic.SecondJump.NeedMana ==
      prevflyweight.Logic.SecondJump.NeedMana)
    {
      normalSb.Append(flyweight.Logic.SecondJump.NeedMana);

      descriptionListItem.SetNormalContents(
        item, normalSb.ToString(), currentSb.ToString());
      return;
    }

    currentSb.Append(flyweight.Logic.SecondJump.NeedMana);

    descriptionListItem.SetNormalContents(
      item, normalSb.ToString(), currentSb.ToString());
  }
}
