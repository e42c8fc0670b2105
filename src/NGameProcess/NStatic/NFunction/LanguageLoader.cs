/*
 * Loads the built-in language text tables from Unity Resources once per run, and reverse-looks-up
 * which codes or quests use a given text. BuildInTableLoad reads the FileList asset under
 * BuildIn/LanguageText/<language>/ and gives it to BuildInFileList. It then loads the text of each
 * listed file and passes it to FileLoad, logging and skipping any file that throws, and checks the
 * links once every file has been tried. Search scans the binary and facade language containers and
 * the quest index for an exact text match and joins what it finds with commas.
 */
using System.Collections.Generic;
using System.Text;
using Swift.Infra;
using Swift.Infra.NLanguage.NFlyweight;
using Swift.Infra.NLanguage.NSheet;

using UnityEngine;

namespace NGameProcess.NStatic.NFunction
{
    public class LanguageLoader
    {
        /// <summary>
        /// Set before any loading starts, so later calls return at once even when an earlier load
        /// threw partway through.
        /// </summary>
        private static bool buildInTableLoad = false;
		public static void BuildInTableLoad(string language)
		{
            if (buildInTableLoad) { return; }
            buildInTableLoad = true;

			// Expects the facade language container to be empty, so the built-in load must run
			// before any facade entries are added.
			Swift.Infra.Trace.Assert(0 == ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.FacadeContainer.ListCount);

            string prefixDirectory = "BuildIn/LanguageText/" + language + "/";

            //  BuildIn FileList
            Swift.Infra.NLanguage.NSheet.Static.BuildInFileList.FlyweightList.Clear();
            Trace.WriteLine("<BuildIn/Language " + language + " FileList>");
            string fileListName = "FileList";
            // This load sits outside the try block, so a missing FileList asset makes the .text
            // access throw out of the method with the flag already set.
            TextAsset fileListAsset = Resources.Load(prefixDirectory + fileListName, typeof(TextAsset)) as TextAsset;
            Swift.Infra.NLanguage.NSheet.Static.BuildInFileList.Loader(fileListAsset.text);

            //  BuildIn FileData
            foreach (FileList.Flyweight flyweight in Swift.Infra.NLanguage.NSheet.Static.BuildInFileList.FlyweightList)
            {
                try
                {
                    string assetName = prefixDirectory + flyweight.fileName;
                    // Replace works on the whole path. For language "en" and file "Item" the first
                    // path tried is "BuildIn/Language/en/Item.csv", and realCode is
                    // "BuildIn/LanguageText/en/Item".
                    assetName = assetName.Replace("LanguageText", "Language");
                    assetName += ".csv";
                    string realCode = prefixDirectory + flyweight.fileName;

                    TextAsset asset = Resources.Load(assetName, typeof(TextAsset)) as TextAsset;
                    if (null == asset)
                    {
                        // If neither path loads, asset stays null and the .text access below
                        // throws, which the catch turns into a log line for this file.
                        asset = Resources.Load(realCode, typeof(TextAsset)) as TextAsset;
                    }
                    string document = asset.text;

                    bool result = Swift.Infra.NLanguage.NSheet.Static.BuildInFileList.FileLoad(flyweight.code, prefixDirectory + flyweight.fileName, document);
                    // A false result falls through to the next file without any log; only
                    // exceptions are reported.
                    if (result) { continue; }
                }
                catch (System.Exception exception)
                {
                    // Reports the exception, writes one tag-style trace line naming the code and
                    // file, and goes on with the next file.
                    Crittercism.LogHandledException(exception);

                    string log = string.Empty;
                    log += "\t<Flyweight Code=\"" + flyweight.code + "\" FileName=\"" + flyweight.fileName + "\">";
                    log += " Exception " + exception.ToString() + " </Flyweight>";
                    Trace.WriteLine(log);
                }
            }
            // Runs only after every listed file has been tried, so links between files can be
            // checked as a whole.
            Swift.Infra.NLanguage.NSheet.Static.BuildInFileList.FileLinkValidate();
            Trace.WriteLine("</BuildIn/Language " + language + " FileList>");
		}

        /// <summary>
        /// Returns a comma-joined list, e.g. "A,B,Title(12)": language codes first, then facade
        /// codes, then quest matches, each match being an exact, case-sensitive equality on the
        /// text.
        /// </summary>
        public static string Search(string languageValue)
        {
            StringBuilder builder = new StringBuilder();
            // Language
            #region
            var empEnum1 = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.BinaryContainer.CodeTree.GetEnumerator();
            while (empEnum1.MoveNext())
            {
                var pair = empEnum1.Current;

                if ((pair.Value).Msg.Value == languageValue)
                {
                    if (0 < builder.Length)
                    {
                        builder.Append(",");
                    }
                    builder.Append(pair.Key);
                }
            }

            //  FacadeLanguage
            IEnumerator<AFlyweight> enumerator = ClientLogic.Table.NFlyweight.NLanguage.Language.Static.Instance.FacadeContainer.GetEnumerator();
            while (enumerator.MoveNext())
            {
                // The as cast is used without a null check, so every facade entry is assumed to be
                // a Language flyweight.
                ClientLogic.Table.NFlyweight.NLanguage.Language.Flyweight flyweight = enumerator.Current as ClientLogic.Table.NFlyweight.NLanguage.Language.Flyweight;
                if (flyweight.Msg.Value == languageValue)
                {
                    if (0 < builder.Length)
                    {
                        builder.Append(",");
                    }

                    builder.Append(flyweight.Code.Value);
                }
            }
            #endregion

            // Quest
            #region
            var empEnum2 = ClientLogic.Table.NXml.Quest.Static.Instance.Container.IndexTree.GetEnumerator();
            while (empEnum2.MoveNext())
            {
                var pair = empEnum2.Current;

                if ((pair.Value).Title == languageValue)
                {
                    if (0 < builder.Length)
                    {
                        builder.Append(",");
                    }
                    // A quest match is written as its title followed by its key in parentheses,
                    // e.g. a title "Hunt" under key 7 gives "Hunt(7)".
                    builder.Append(pair.Value.Title);

                    builder.Append("(");
                    builder.Append(pair.Key);
                    builder.Append(")");
                }
            }
            #endregion

            string result = builder.ToString();
            // With no match in any source, the literal "Unknown" is returned, never an empty
            // string.
            if (string.IsNullOrEmpty(result))
            { return "Unknown"; }

            return result;
        }
    }
}
