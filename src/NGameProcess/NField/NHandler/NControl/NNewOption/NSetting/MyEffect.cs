/*
 * MyEffect and OthersEffect are button handlers that act only on release; their other input
 * callbacks are empty. On OnUp, each reads an integer option from the "Option"/"Root" config table
 * and works out the next value. It then writes that value back, saves, copies it into the device
 * config and passes it to the main menu's option change hook. MyEffect flips between 0 and 1.
 * OthersEffect cycles upward and wraps to 0, with a third step, 2, only while the dev flag
 * EnableHideOthersEffect is true.
 */
using NBase.NFileCache.NFunction;
namespace NGameProcess.NField.NHandler.NControl.NNewOption.NSetting
{
    // 내 스킬 이펙트가 최대한 다 보일지 안보일지 정해주는 애
public class MyEffect : NBase.NObject.IHandler
{
    public MyEffect()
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

        // The cell is stored as text, so int.Parse throws a FormatException if it holds anything
        // other than an integer.
        int val = int.Parse(Config.GetCell(table, "MyEffectQuality"));
        // Any nonzero value maps to 0, not just 1. A stored 2, for example, becomes 0.
        if ( val == 0 )
        {
            val = 1;
        }
        else
        {
            val = 0;
        }

        Config.SetCell(table, "MyEffectQuality", 
                new NBase.NFileCache.NFeature.Cell(
                    "Value", val.ToString()));
        NBase.NFileCache.NFunction.Saver.Save(true);
        // The device config gets the same val that was just saved, so the stored option and the
        // live setting match.
        NGameObject.NConfig.Static.Instance.Device.MyEffectQuality = val;

        NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnMyEffectQualityChanged( val);
    }
}
    // 다른 사람 스킬 이펙트가 최대한 다 보일지 안보일지 정해주는 애
public class OthersEffect : NBase.NObject.IHandler
{
    public OthersEffect()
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

        int val = int.Parse(Config.GetCell(table, "OthersEffectQuality"));
        // The value is incremented first and wrapped afterwards. With maxIdx 1 the cycle is 0→1,
        // then 1→2, which is above 1 and resets to 0.
        val++;
        int maxIdx = 1;
        // With the dev flag on, maxIdx is 2, so the cycle is 0→1→2→0.
        if(ClientLogic.NDebug.DevLocalCommand.EnableHideOthersEffect == true)
            maxIdx = 2;
        // Any stored value at or above maxIdx also wraps to 0 on the next press. With maxIdx 1, a
        // stored 5 becomes 6 and then 0.
        if(maxIdx < val)
        {
            val = 0;
        }

        Config.SetCell(table, "OthersEffectQuality", 
                new NBase.NFileCache.NFeature.Cell(
                    "Value", val.ToString()));
        NBase.NFileCache.NFunction.Saver.Save(true);
        NGameObject.NConfig.Static.Instance.Device.OthersEffectQuality = val;

        NGameProcess.NField.NHandler.NControl.NMainInterfaceMenuSet.Option.OnOthersEffectQualityChanged( val);
    }
}
}
