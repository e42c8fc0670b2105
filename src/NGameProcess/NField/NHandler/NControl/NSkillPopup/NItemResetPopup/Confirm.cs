namespace NGameProcess.NField.NHandler.NControl.NSkillPopup.NItemResetPopup
{
    /// <summary>
    /// 확인/취소 팝업
    /// </summary>
    public class Confirm : NBase.NObject.IHandler
    {
        #region Method

        /// <summary>
        /// 생성자
        /// </summary>
        public Confirm()
        {
        }

        #endregion

        #region IHandler

        public void OnDown()
        {
        }

        public void OnLongDown()
        {
        }

        public void OnHover()
        {
        }

        public void OnUp()
        {
            // 사용할 스킬 포인트 있는지 체크
            if (false == NFunction.Skill.IsUseSkillPoint())
            {
                // The same code is used to look up both the message type and the localized text.
                string code = "Skill_NotUseSkillPoint";

                // 시스템 메시지
                ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Flyweight systemMessage = ClientLogic.Table.NFlyweight.NMessage.SystemMessage.Static.Instance.Container.SearchCode(code);
                ClientLogic.Table.NFlyweight.NMessage.MessageType.Flyweight messageType = systemMessage.MessageType.Flyweight;

                // 메시지
                ClientLogic.Table.NFlyweight.NLanguage.Language.BinaryFlyweight language = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.Container.SearchCode(code);
                // string.Format with no arguments still treats braces in the text as format items,
                // so a message holding a lone brace would throw here.
                string msg = string.Format(language.Msg.Value);

                // 메세지에 표시.
                NFunction.NUI.SystemMessage.Notify(msg, messageType);

                // 더 이상 진행 방지
                return;
            }

            // 스킬포인트 초기화 가능여부 체크
            if (false == NFunction.Skill.IsUseClearSkillPoint())
            {
                // No message is shown here, so any feedback for this case has to come from
                // elsewhere.
                return;
            }

            // 팝업에 셋팅해둔 스택의 임시 정보 체크
            if (null == UIBase.NComponent.Static.Instance.Temp)
            {
                return;
            }

            // 사용할 아이템 체크
            Logic.NFeature.Item item = UIBase.NComponent.Static.Instance.Temp.Key as Logic.NFeature.Item;
            // The button key must hold an item; any other key type ends the handler without
            // sending.
            if (null == item)
            {
                return;
            }

            // 패킷 전송 - 스킬포인트 초기화 아이템 사용
            Logic.NPerform.NGame.NItem.QA_UseClearSkillPoint.Send(item.Base.ItemNo);
        }

        #endregion
    }
}
