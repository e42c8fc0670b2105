namespace NGameObject
{
    namespace NObject
    {
        namespace NField
        {
            namespace NDamageFont
            {
                /// <summary>
                /// Damage text colors; Red and Blue both stand for a normal attack.
                /// </summary>
                public enum EFontColor
                {
                    Red,    //일반 공격.
                    Blue,    //일반 공격.
                    Orange,  //크리티컬 공격.
                    Violet, //스킬 데미지.
                }
            }
        }
    }
}
