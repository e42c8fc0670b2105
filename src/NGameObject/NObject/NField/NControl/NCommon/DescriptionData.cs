/*
 * An IData entry that carries only a code and a description kind. Its Type is always Description,
 * which makes ItemInfo's comparisons skip it.
 */
namespace NGameObject.NObject.NField.NControl.NCommon
{
    public class DescriptionData : IData
    {
        private string code = null;
        /// <summary>
        /// The constructor always overwrites this, so None appears only when None is passed in.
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
