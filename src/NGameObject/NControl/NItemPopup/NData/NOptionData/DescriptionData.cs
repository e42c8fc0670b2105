/*
 * Option entry holding only a code and a description kind, with no numbers. Its Type is always
 * Description, so Info.Compare skips it.
 */
namespace NGameObject.NControl.NItemPopup.NData.NOptionData
{
    public class DescriptionData : IOptionData
    {
        string code;

        public DescriptionData(string code, EDescriptionDataType eDescriptionDataType)
        {
            this.code = code;

            this.DescriptionType = eDescriptionDataType;
        }

        public string Code
        {
            get
            {
                return this.code;
            }
        }

        public EDataType Type
        {
            get
            {
                return EDataType.Description;
            }
        }

        public EDescriptionDataType DescriptionType { get; private set; }
    }
}
