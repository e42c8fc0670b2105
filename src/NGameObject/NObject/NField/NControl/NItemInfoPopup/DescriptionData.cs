/*
 * An IData entry carrying a code and a description kind, whose Type is always Description. It is a
 * separate type from the NCommon DescriptionData, even though its members are the same.
 */
namespace NGameObject.NObject.NField.NControl.NItemInfoPopup
{
    public class DescriptionData : IData
    {
        private string code = null;
        /// <summary>
        /// The constructor always replaces this, so None appears only when None is passed in.
        /// </summary>
        private EDescriptionDataType descriptionType = EDescriptionDataType.None;

        public DescriptionData(string code, EDescriptionDataType type)
        {
            this.code = code;
            this.descriptionType = type;
        }
        public EDataType Type
        {
            get { return EDataType.Description; }
        }
        public string Code
        {
            get { return this.code; }
        }
        public EDescriptionDataType DescriptionType
        {
            get { return this.descriptionType; }
        }
    }
}
