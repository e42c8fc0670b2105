/*
 * Collects the outcome of loading sheet files. Each reporting method clears Success and passes a
 * message to Trace. The message is built from the file set by OnBeforeLoadFile and the column name
 * and value set by SetLoadFailValueName, so a loader calls those first to make messages point at
 * the right place. Most reports use Trace.Fail, while WarnningLoadFail and ValueLoadFail use
 * Trace.WriteLine.
 */
namespace Swift.Infra.NSheet
{
public class Error
{
    string loadFailValueName;
    /// <summary>
    /// Starts true and returns to true only through the Success setter, so one failure anywhere
    /// keeps the whole load marked as failed.
    /// </summary>
    private bool success = true;
    private string loadFailValue = string.Empty;
    private string type = string.Empty;
    private string file = string.Empty;

    public bool Success
    { get { return success; } set { success = value; } }

	/// <summary>
	/// Table calls this when a header names the same column twice, and that later column is then
	/// left out of the row.
	/// </summary>
	public void ExistColumn( string column)
	{
		Success = false;
		Trace.Fail( "Column is exist / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column);		
	}

    public void NotExistFile(string type, string fileName)
    {
        Success = false;
        Trace.Fail("File is not exist / Type : " + type + " / FileName : " + fileName);        
    }

    public void NotExistColumn(string column)
    {
        Success = false;
        Trace.Fail("Column is not exist / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column);
    }

    public void LoadFileException(string name, string message)
    {
        Success = false;
        Trace.Fail("LoadFileException / File : " + file + " / Column : " + loadFailValueName + " / Name : " + name + " / " + message);
    }

    public void EmptyValue(string column)
    {
        Success = false;
        Trace.Fail("Value is empty / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column);
    }

    public void ExistIdentity(int index)
    {
        Success = false;
        Trace.Fail("ExistIdentity / File : " + file + " / Column : " + loadFailValueName + " / Index : " + index);
    }

    // 코드가 중복되는 요소가 나올 경우
    public void ExistIdentity(string code)
    {
        Success = false;
        Trace.Fail("ExistIdentity / File : " + file + " / Column : " + loadFailValueName + " / Code : " + code);
    }

    public void CriticalLoadFail(string column, string descEng, string descKor)
    {
        Success = false;
        Trace.Fail("CriticalLoadFail / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column + " / Desc : " + descEng + " / Desc : " + descKor);
    }
   
    //로딩 실패(경고) 처리해도 됨.
    public void WarnningLoadFail(string column, string descEng, string descKor)
    {
        // Unlike CriticalLoadFail this only writes a line, but Success is still cleared, so a
        // warning alone makes the load count as failed.
        Success = false;
        Trace.WriteLine("WarnningLoadFail / File : " + file + " / Column : " + loadFailValueName + " / Column : " + column + " / Desc : " + descEng + " / Desc : " + descKor);
    }

    //연결 실패
    public void LinkFail(string foreignType, string foreignCode)
    {
        Trace.Fail("LinkFail / ForeignType : " + foreignType + " / ForeignCode : " + foreignCode);
        Success = false;
    }

    public void LinkFail(string column, string foreignType, string foreignCode)
    {
        Trace.Fail("LinkFail / Column : " + column + " / ForeignType : " + foreignType + " / ForeignCode : " + foreignCode);
        Success = false;
    }

    //검사 실패
    public void ValidateFail(string message)
    {
        Success = false;
        Trace.Fail("ValidateFail / Message : " + message);
    }

    public void OnBeforeLoad(string type)
    {

    }

    public void OnBeforeLoadFile( string file)
    {
        // The column name and value are reset to empty so context from the previous file does not
        // show up in this file's messages.
        this.file = file; 
        loadFailValueName = string.Empty;
        loadFailValue = string.Empty;

    }

    public void SetLoadFailValueName( string name, string value)
    {
        // Kept until the next call or the next OnBeforeLoadFile; ValueLoadFail is the only report
        // that prints the value as well as the name.
        loadFailValueName = name;
        loadFailValue = value;
    }

    public void ValueLoadFail(string desc)
    {
        Trace.WriteLine( "ValueLoadFail : " + type + " / File : " + file + " / Column : " + loadFailValueName + " / Value : " + loadFailValue + " / Desc : " + desc );
        success = false;
    }    
}
}
