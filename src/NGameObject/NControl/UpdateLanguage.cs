/*
 * Keeps the CUIText labels under this object in the current language, and converts between those
 * labels and CSV language tables. Update asks the language table whether this object needs a
 * refresh, rewrites each registered text from its DefaultText key, then clears the flag for this
 * object. LoadTextAsset, Insert and Remove maintain TextList, which is the set Update refreshes.
 * GenerateTable writes a CSV of keys and current label texts. GenerateTableToPrefab reads such a
 * CSV back into the labels and writes the keys it could not match to a separate Table_ file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UIBase.NComponent;
using UnityEngine;

namespace NGameObject.NControl
{
    using Static = ClientLogic.Table.NFlyweight.NLanguage.Language.Static;
    public class UpdateLanguage : MonoBehaviour
    {
        public List<CUIText> TextList;
        public string GenerateTableToPrefabPath = "/BundleResources/Info/Language/KOR/UI";
        
        public void Update()
        {
            bool isChange = Static.Instance.LanguageCheck(this);
            if (false == isChange)
                return;
                
            foreach (CUIText text in TextList)
            {
                // The message is looked up before the Label check, so the lookup still runs for
                // texts that are then skipped.
                string targetStr = Static.Instance.GetMessage(text.DefaultText);
                if (null == text.Label)
                {
                    
                    // The throw and catch only build an exception to hand to the trace. The text
                    // is then skipped and the loop goes on.
                    try
                    {
                        throw new Exception(gameObject.name + " / " + text.name + "'s Label is null");
                    }
                    catch (Exception e)
                    {
                        Swift.Infra.Trace.Exception(e);
                    }
                    
                    continue;
                }
                    
                text.SetText(targetStr, false);
            }
            
            
            // The flag is cleared after the loop, so a missing label does not leave this object
            // flagged for another refresh.
            Static.Instance.OffChangeLanguageFlag(this);
        }

        /// <summary>
        /// Rebuilds TextList from all child texts, inactive ones included. Texts left with an empty
        /// key or no Label are not listed.
        /// </summary>
        public void LoadTextAsset()
        {
            if (null == TextList)
            {
                TextList = new List<CUIText>();
            }
            else
            {
                TextList.Clear();
            }

            var cui = transform.GetComponentsInChildren<CUIText>(true);
            foreach (CUIText text in cui)
            {
                // Rewrites the key on the component itself. Example: "A\r\nB" becomes "AB".
                text.DefaultText = text.DefaultText.Replace("\r\n", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);

                if (text.DefaultText.Equals(string.Empty))
                    continue;

                if (null == text.Label)
                    continue;

                TextList.Add(text);
            }
        }

        /// <summary>
        /// Insert ignores a text that is already listed, and Remove does nothing when the text is
        /// absent. Both need TextList to exist.
        /// </summary>
        public void Insert( CUIText text )
        {
            if (TextList.Contains( text ))
                return;
                
            TextList.Add( text );
        }

        public void Remove( CUIText text )
        {
            TextList.Remove( text );
        }

        /// <summary>
        /// Overwrites the CSV named after this game object. Example: an object named Shop writes
        /// Shop.csv. The file starts with three header lines, a date line, "Text,Text" and
        /// "Code,Name", which GenerateTableToPrefab later skips.
        /// </summary>
        public void GenerateTable()
        {
            Dictionary<string, string> m_tableDic = new Dictionary<string, string>();

            // This path is fixed and does not use GenerateTableToPrefabPath, so changing that
            // field only moves the files GenerateTableToPrefab reads and writes.
            string path = Application.dataPath + "/BundleResources/Info/Language/KOR/UI";
            string languagePath = string.Format("{0}/{1}.csv", path, gameObject.name);
            if (true == File.Exists(languagePath))
            {
                File.Delete(languagePath);
            }
            
            // Month and day are written without zero padding.
            string titleDate = string.Format("{0}-{1}-{2}",
                DateTime.Now.Year,
                DateTime.Now.Month,
                DateTime.Now.Day);

            
            File.WriteAllText(languagePath, titleDate + ","  , Encoding.UTF8);
            
            File.AppendAllText(languagePath,  Environment.NewLine + "Text,Text" , Encoding.UTF8);
            File.AppendAllText(languagePath,  Environment.NewLine + "Code,Name", Encoding.UTF8);
            
            var cuiText = transform.GetComponentsInChildren<CUIText>(true);
            foreach (CUIText text in cuiText)
            {
                text.DefaultText = text.DefaultText.Replace("\r\n", string.Empty).Replace("\r", string.Empty).Replace("\n", string.Empty);
                string code = text.DefaultText;
                if (string.IsNullOrEmpty(code))  continue;
                
                if (null == text.Label) continue;
                string name =  text.Label.text;
                if (string.IsNullOrEmpty(name)) continue;
                // Keeps each entry on one CSV line. Example: "a\r\nb" first becomes a, \r,
                // backslash-n, b, and the last replace drops the \r, leaving a backslash-n b.
                name = name.Replace("\n", "\\n");
                name = name.Replace("\r\n", "\\n");
                name = name.Replace("\r", string.Empty);
                

                // When several texts share a key, the first one found supplies the value.
                if (m_tableDic.ContainsKey(code)) continue;
                m_tableDic.Add(code, name);
                
            }

            // 수집한 항목들을 리소스 파일에 기록한다.
            foreach (var text in m_tableDic)
            {
                // A value with a comma is quoted, as the language sheets are, so it stays one column.
                File.AppendAllText(languagePath,  Environment.NewLine + text.Key + "," + (text.Value.Contains(",") ? "\"" + text.Value + "\"" : text.Value) , Encoding.UTF8);
            }
        }


        /// <summary>
        /// Reads the CSV after its three header lines and splits each line at the first comma only.
        /// Any exception, such as a line with no comma or a repeated key, returns before any label
        /// is changed.
        /// </summary>
        public void GenerateTableToPrefab()
        {
            string path = Application.dataPath + GenerateTableToPrefabPath;
            string sourceTable = string.Format("{0}/{1}.csv", path, gameObject.name);
            if (false == File.Exists(sourceTable))
            {
                return;
            }

            Dictionary<string, string> sourceTableDic= new Dictionary<string, string>();
            Dictionary<string, string> notContainTableDic= new Dictionary<string, string>();
            
            // table을 읽어옵니다.
            int headerCount = 3;
            int curLine = 0;
            try
            {
                string temp;
                StreamReader loadFile = new StreamReader(sourceTable);
                while ((temp = loadFile.ReadLine()) != null)
                {
                    if( headerCount > curLine++)
                        continue;

                    // Splitting into two parts keeps commas inside the value. Example: K1,"a,b"
                    // gives key K1 and value a,b once the quotes are trimmed.
                    var arrayText = temp.Split(new char[] { ',' }, 2);
                    sourceTableDic.Add(arrayText[0], arrayText[1].Trim('\"'));
                }
                loadFile.Close();
            }
            catch (Exception)
            {
                return;
            }

            // Every child text whose key matches and that has a Label gets the value. Entries that
            // match no text go to notContainTableDic. The children are collected again for each
            // entry.
            foreach (var tTable in sourceTableDic)
            {
                var cuiText = transform.GetComponentsInChildren<CUIText>(true);
                var textEnumator = cuiText.GetEnumerator();
                bool isDuple = false;
                while (textEnumator.MoveNext())
                {
                    var text = (textEnumator.Current as CUIText);
                    // Keys are compared as stored; line breaks are not stripped here.
                    if (tTable.Key != text.DefaultText) continue;
                    if (null == text.Label) continue;

                    isDuple = true;
                    text.Label.text = tTable.Value;
                }

                if (false == isDuple)
                {
                    notContainTableDic.Add(tTable.Key, tTable.Value);
                }


            }

            // table을 생성합니다.
            Dictionary<string, string> newLanguage = new Dictionary<string, string>();
            path = Application.dataPath + GenerateTableToPrefabPath;
            // Example: an object named Shop writes Table_Shop.csv. It has the same three-line
            // header, holds only the unmatched entries, and quotes values the same way.
            string prefabName =  "Table_" + gameObject.name;
            string languagePath = string.Format("{0}/{1}.csv", path, prefabName);
            if (true == File.Exists(languagePath))
            {
                File.Delete(languagePath);
            }

            string titleDate = string.Format("{0}-{1}-{2}",
                DateTime.Now.Year,
                DateTime.Now.Month,
                DateTime.Now.Day);


            File.WriteAllText(languagePath, titleDate + ",", Encoding.UTF8);

            File.AppendAllText(languagePath, Environment.NewLine + "Text,Text", Encoding.UTF8);
            File.AppendAllText(languagePath, Environment.NewLine + "Code,Name", Encoding.UTF8);
            var enumerator = notContainTableDic.GetEnumerator();
            while (enumerator.MoveNext())
            {
                File.AppendAllText(languagePath, Environment.NewLine + enumerator.Current.Key + "," + (enumerator.Current.Value.Contains(",") ? "\"" + enumerator.Current.Value + "\"" : enumerator.Current.Value), Encoding.UTF8);
            }
        }
    }
}
