/*
 * On release, flips the "TextureQualityUser" config value between 0 and 1, saves it and passes the
 * new value to the main menu's texture quality hook. Unlike MyEffect, it does not write the value
 * into the device config here.
 */
using NBase.NFileCache.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
    // 텍스처 화질을 최대한 높일지 낮출지 결정하는 토글버튼입니다.
public class TextureQuality : NBase.NObject.IHandler
{
    public TextureQuality()
    {
    }

		// Public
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
        NBase.NFileCache.NFeature.Table table = NBase.NFileCache.NFunction.Config.SearchAndCreateTable("Option", "Root");

        // int.Parse throws if the stored cell text is not an integer.
        int val = int.Parse(Config.GetCell(table, "TextureQualityUser"));
        // Any nonzero value, not only 1, becomes 0.
        if ( val == 0 )
        {
            val = 1;
        }
        else
        {
            val = 0;
        }

        Config.SetCell(table, "TextureQualityUser", 
                new NBase.NFileCache.NFeature.Cell(
                    "Value", val.ToString()));
        NBase.NFileCache.NFunction.Saver.Save(true);

        NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnTextureQualityChanged(val);
    }
}
}
