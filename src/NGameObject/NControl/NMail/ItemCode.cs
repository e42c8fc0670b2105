namespace NGameObject.NControl.NMail
{
    using AttachType = Logic.NFeature.NProperty.Mail.AttachType;

    /// <summary>
    /// Attachment types of a mail as the mail list shows them, with the server's attach type
    /// values: cash, money, gold leaf, item, dojo points and message mail.
    /// </summary>
    public enum ItemCode
    {
        CODE_GAMEMONEY = AttachType.RealCash,
        CODE_BLOODSTONE = AttachType.CashBonus,
        CODE_ADVENTURE_COOLTIME_STANDARD = AttachType.BagMoney,
        CODE_ADVENTURE_COOLTIME_EXTEND = AttachType.Storagemoney,
        CODE_RELIC_POINT = AttachType.GoldLeaf,
        CODE_HEROEXP = AttachType.Item,
        CODE_MUREUNG_POINT = AttachType.Mureung,
        CODE_MAILMESSASE = AttachType.MessageMail,
    }
}
