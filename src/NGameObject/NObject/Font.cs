namespace NGameObject.NObject
{
    public class Font
    {
        public NBase.NObject.Resource.Font Resource { get; private set; }
        public NBase.NObject.Resource.Font DigitResource { get; private set; }

        public Font()
        {
        }

        /// <summary>
        /// Loads the text font and the digit font once; if either resource is already set the whole
        /// call returns, so a second call never reloads the other one.
        /// </summary>
        public void Load()
        {
            // 리소스가 이미 로드되어 있다면, 취소한다.
            if (null != this.Resource)
                return;

            // 숫자 리소스가 이미 로드되어 있다면, 취소한다.
            if (null != this.DigitResource)
                return;

            // 에셋을 생성한다.
            NBase.NObject.NFlyweight.Asset asset = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Font/SeoulNamsanEB", false);

            // 리소스를 로드한다.
            this.Resource = NBase.NProcess.NPerform.Resource.AsyncLoadFont(asset, null, null, null);

            // 에셋을 생성한다. ( 숫자용 )
            NBase.NObject.NFlyweight.Asset digitAsset =
                NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert("Font/Digit", false);

            // 숫자용 폰트를 로드한다.
            this.DigitResource = NBase.NProcess.NPerform.Resource.AsyncLoadFont(digitAsset, null, null, null);
        }
    }
}
