namespace NGameObject
{
    namespace NControl
    {
        namespace NSystemMessage
        {
            /// <summary>
            /// System message kinds. Order matters because the values are implicit and
            /// Notice_GetExperience is fixed at 0.
            /// </summary>
            public enum Code
            {
                //받은 경험치
                Notice_GetExperience = 0,

                //받은 아젤
                Notice_GetMoney,

                //받은 아이템
                Notice_GetItem,

                //장착한 아이템
                Notice_EquipItem,

                //해제한 아이템
                Notice_UnEquipItem,

                /// <summary>
                /// Add new codes at the end so existing values stay the same.
                /// </summary>
                Notice_ChangeLevel,
                Notice_GetGoldLeaf,
            }
        }
    }
}
