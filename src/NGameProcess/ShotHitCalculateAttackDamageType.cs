/*
 * Adds a description row naming the damage type of one sub-hit of a skill's shot, as localized
 * text. GetShotHitCalculateAttackDamageType finds the state by stateOrder and the first hit with a
 * matching hitOrder that has a Shot. It then reads DamageType from the first shot sub-hit whose
 * Order equals subHitOrder, and turns it into a message key by appending it to languageCode after
 * a dot. AddContents performs this for flyweight and prevflyweight and compares the resulting
 * localized strings. The current text lands in the first text when it matches or there is nothing
 * to compare, and in the second text when it differs.
 */
using ClientLogic.Table.NFlyweight.NBattle.NSkill;
using ClientLogic.Table.NFlyweight.NLanguage;
using System.Text;
using UIBase.NComponent;
using UIBase.NComponent.NList;
using NGameObject.NControl.NSkillPopup;
using Swift.Infra.NFlyweight;

namespace NGameProcess
{
    namespace NField
    {
        namespace NFunction
        {
            namespace NStrategy
            {
                namespace NSkill
                {
                    using Skill = ClientLogic.Table.NFlyweight.NBattle.NSkill.Skill;
                    class ShotHitCalculateAttackDamageType : IDescription, IStrategy
                    {
                        public string Type
                        {
                            get { return "ShotHitCalculateAttackDamageType"; }
                        }

                        public void AddContents(CUIListNew listView, bool current, bool baseDesc, Skill.BinaryFlyweight prevflyweight, Skill.BinaryFlyweight flyweight, string languageCode, int stateOrder, int hitOrder, int subHitOrder, int elementIndex, string skillCode)
                        {
                            string damageTypeMessage;

                            // The same languageCode serves two purposes: it is the row's label
                            // key, and it is the prefix of the damage-type key built inside the
                            // helper.
                            bool valid = GetShotHitCalculateAttackDamageType(flyweight, languageCode,
                                stateOrder, hitOrder, subHitOrder, out damageTypeMessage);
                            if (valid == false)
                            {
                                return;
                            }

                            string message = Language.Static.Instance.GetMessage(languageCode);

                            ListItem listItem = new ListItem();
                            DescriptionListItem listItemDesc = listView.Add(listItem, false) as DescriptionListItem;

                            StringBuilder text = new StringBuilder();
                            StringBuilder nextText = new StringBuilder();

                            text.Append(message);

                            string prevMessage;
                            // A null prevflyweight makes the helper return false, so the damage
                            // type is shown as unchanged.
                            valid = GetShotHitCalculateAttackDamageType(prevflyweight, languageCode,
                                stateOrder, hitOrder, subHitOrder, out prevMessage);
                            if (valid == false)
                            {
                                text.Append(damageTypeMessage);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // The comparison is on localized strings. Two damage types whose
                            // messages read the same are treated as unchanged.
                            if (damageTypeMessage.Equals(prevMessage))
                            {
                                text.Append(damageTypeMessage);

                                listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                                return;
                            }

                            // Only a differing damage type reaches here. The label stays alone in
                            // text, and the type's message goes to nextText.
                            nextText.Append(damageTypeMessage);

                            listItemDesc.SetNormalContents(listItem, text.ToString(), nextText.ToString());
                        }

                        /// <summary>
                        /// Returns false on a missing flyweight, missing active data, no shot
                        /// result, or a matching sub-hit without an Attack. Otherwise it returns
                        /// true with the looked-up message.
                        /// </summary>
                        bool GetShotHitCalculateAttackDamageType(Skill.BinaryFlyweight flyweight, string languageCode,
                          int stateOrder, int hitOrder, int subHitOrder, out string damageTypeMessage)
                        {
                            damageTypeMessage = string.Empty;

                            if (flyweight == null)
                            {
                                return false;
                            }

                            if (flyweight.Logic.Active.Null)
                            {
                                return false;
                            }

                            Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight result = null;

                            // The break inside leaves only the hit loop. A later state with the
                            // same Order can replace the result chosen earlier.
                            foreach (Logic.NTable.NFlyweight.NBattle.NSkill.BinaryActive.StateElement state in flyweight.Logic.Active.State)
                            {
                                if (stateOrder != state.Order)
                                {
                                    continue;
                                }

                                foreach (Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.HitElement hit in state.Result.Hit)
                                {
                                    if (hitOrder != hit.Order)
                                    {
                                        continue;
                                    }

                                    // Hits without a Shot are skipped, so the first hit with a
                                    // matching Order that has a Shot is used.
                                    if (hit.Calculate.Shot == null)
                                    {
                                        continue;
                                    }

                                    result = hit.Calculate.Shot.Result;
                                    break;
                                }
                            }

                            if (result == null)
                            {
                                return false;
                            }

                            string damageType = string.Empty;

                            foreach (Logic.NTable.NFlyweight.NBattle.NResult.Result.BinaryFlyweight.HitElement hit in result.Hit)
                            {
                                // Only the first sub-hit with a matching Order is examined,
                                // because the loop breaks or returns at that point.
                                if (subHitOrder != hit.Order)
                                {
                                    continue;
                                }

                                // A matching sub-hit with no Attack fails the whole lookup here.
                                // The damage-minimum and permill lookups skip such sub-hits and
                                // move on instead.
                                if (hit.Calculate.Attack == null)
                                {
                                    return false;
                                }

                                damageType = hit.Calculate.Attack.DamageType;
                                break;
                            }

                            // For example, languageCode "A" and DamageType "B" give the key "A.B".
                            StringBuilder messageCode = new StringBuilder();

                            messageCode.Append(languageCode);
                            messageCode.Append(".");
                            messageCode.Append(damageType);

                            // The returned value is the message for the composed key, not the raw
                            // DamageType. That message is what AddContents displays and compares.
                            damageTypeMessage = Language.Static.Instance.GetMessage(messageCode.ToString());

                            return true;
                        }

                    }
                }
            }
        }
    }
}
