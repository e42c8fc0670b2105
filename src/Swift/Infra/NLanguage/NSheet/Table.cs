/*
 * Parses a delimited text sheet into rows keyed by column names. The first line gives the
 * delimiter (a tab when the line starts with one, otherwise a comma) and, from its first cell, the
 * sheet type. The third line gives the column keys, and each later line becomes one row. A row
 * whose piece count differs from the key count is rebuilt by rejoining its quoted pieces. Each
 * accepted row is stored under the next sequential index, so DataSet keys run 0, 1, 2 in file
 * order; the constructor does all the work and Type and DataSet only expose the result.
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace Swift.Infra.NLanguage.NSheet {
    public class Table {
        private string type;
        /// <summary>
        /// Row index to a map from column key to trimmed cell text; each index is dataSet.Count at
        /// insert time, so indexes stay dense from 0.
        /// </summary>
        private Dictionary<int, Dictionary<string, string>> dataSet = new Dictionary<int, Dictionary<string, string>>();
        private int typeColumn = 0;

        public Table(string rawData) {
            load(rawData);
        }

        private void load(string text) {
            string[] linelist = text.Split('\n');
            string splitSymbol = ",";
            if(linelist[0].Length > 0) {
                // Only the first character decides: a first line such as "\tName" gives a tab,
                // while "Type,Name" yields 'T', which the next check turns back into a comma.
                splitSymbol = linelist[0].Substring(0, 1);
            }
            if(splitSymbol != "\t" && splitSymbol != ",") {
                splitSymbol = ",";
            }
            char[] splitCharList = splitSymbol.ToCharArray();
            string[] split = linelist[0].Split(splitCharList);
            type = split[typeColumn];

            string[] defaultValue_ = linelist[1].Split(splitCharList);
            string[] codeword_ = linelist[2].Split(splitCharList);
            // Strips the carriage returns left by \r\n line ends and the surrounding double quotes
            // from keys and values.
            char[] trimCharSet = "\r\"".ToCharArray();
            for (int i = 0; i < codeword_.Length; ++i) {
                codeword_[i] = codeword_[i].Trim(trimCharSet);
            }
            int beginColumnIndex = 0;
            foreach (var codeword in codeword_) {
                ++beginColumnIndex;
                if (codeword.Length == 0) {
                    break;
                }
            }
            
            for(int dataIter = 3; dataIter < linelist.Length; dataIter += 1) {
                var dataRow = linelist[dataIter];
                string[] dataline = dataRow.Split(splitCharList);
                // 인자가 틀렸을 경우,
                if (codeword_.Length != dataline.Length) {
                    // A single piece is a line with no delimiter, such as the empty line after a
                    // trailing newline; it is dropped here unless the sheet has exactly one
                    // column.
                    if (dataline.Length == 1) {                        
                        continue;
                    }
                    // 문자열 안에 , 가 들어갈 경우 생길 수 있다.
                    string[] values = dataline;
                    // The rebuilt row has exactly one slot per key and is padded with empty
                    // strings, so indexing by key position below stays in range.
                    dataline = new string[codeword_.Length];
                    for(int i = 0; i < dataline.Length; ++i) {
                        dataline[i] = string.Empty;
                    }
                    // True while inside a quoted value that the split cut at inner delimiters;
                    // later pieces are appended to the same cell until one closes the quote.
                    bool nameStarted = false;
                    {
                        int originCount = 0;
                        // Example with keys Code,Name,Desc and row A,"x,y",z: the split gives A,
                        // "x, y", z; A fills cell 0, "x opens a quote and sets cell 1 to x, y"
                        // closes it and makes cell 1 x,y, and z fills cell 2.
                        foreach (string v_ in values) {
                            if (originCount >= dataline.Length) {
                                // More values than keys even after rejoining: the row is discarded
                                // by nulling dataline, which the check after the rebuild skips.
                                Trace.Fail("Language names.Length : " + codeword_.Length + " / values.Length : " + dataline.Length + " / " + linelist[dataIter]);
                                dataline = null;
                                break;
                            }
                            if (nameStarted == false) {
                                if (v_.Length == 0) {
                                    dataline[originCount] = v_;
                                    originCount += 1;
                                    continue;
                                }
                                if (v_[0] != '\"') {
                                    dataline[originCount] = v_;
                                    originCount += 1;
                                    continue;
                                }
                                dataline[originCount] = v_.Substring(1);
                                // A piece that also closes its quote (an odd run of quotes at its end,
                                // as "" stands for a quote inside) is a whole value.
                                int endQuotes = 0;
                                while (endQuotes < v_.Length - 1 && v_[v_.Length - 1 - endQuotes] == '\"') {
                                    endQuotes += 1;
                                }
                                if (endQuotes % 2 == 1) {
                                    // Only the outer pair of quotes is cut; doubled quotes inside
                                    // the value are kept as they are, so "ab" becomes ab.
                                    dataline[originCount] = v_.Substring(1, v_.Length - 2);
                                    originCount += 1;
                                    continue;
                                }
                                nameStarted = true;
                            }
                            else {
                                if (v_.Length == 0) {
                                    // Rejoins with a comma whatever the sheet's delimiter; an
                                    // empty piece still adds its comma, so "a,,b" is kept whole.
                                    dataline[originCount] += "," + v_;
                                    continue;
                                }
                                if (v_[v_.Length - 1] != '\"') {
                                    dataline[originCount] += "," + v_;
                                    continue;
                                }
                                // A piece ending in a quote closes the value; the quote is cut and
                                // the next piece fills the next cell.
                                dataline[originCount] += "," + v_.Substring(0, v_.Length - 1);
                                originCount += 1;
                                nameStarted = false;
                            }
                        }
                    }
                    
                }
                if (dataline == null) {
                    continue;
                }
                // 데이터 로우를 읽는 도중 끝을 인식하지 못하면 빈 로우를 하나 받을 수 있다. 이 경우, 패스한다.
                if (dataline.Length == 1 && dataline[0].Trim(trimCharSet) == string.Empty) {
                    continue;
                }
                
                try {
                    // 언어설정/게임옵션 등을 위한 저장소
                    Dictionary<string, string> storage = new Dictionary<string, string>();
                    // The row is registered before its cells are filled, so a row that throws
                    // midway stays in DataSet with the keys added so far.
                    dataSet.Add(dataSet.Count, storage);
                    for (int i = 0; i < codeword_.Length; i += 1) {
                        // 아이디에 인덱스가 없는 뒤쪽 칼럼은 무시한다.
                        if (codeword_[i].Length == 0) {
                            break;
                        }
                        // 이미 해당 아이디가 존재하면 오류 처리
                        if (storage.ContainsKey(codeword_[i]) == true) {
                            Swift.Infra.NSheet.Static.Error.ExistColumn("[" + i + " / " + codeword_.Length + "] " + codeword_[i]);
                        }
                        else {
                            // dataline has at least codeword_.Length entries here, because either
                            // the split matched that count or the rebuild allocated it.
                            storage.Add(codeword_[i], dataline[i].Trim(trimCharSet));
                        }
                    }
                }
                catch(System.Exception exception) {
                    Trace.WriteLine("Exist Column " + exception.ToString());
                    // Once the assertion returns, loading carries on with the next row.
                    Trace.Assert(false);
                }
            }		
	    }

        /// <summary>
        /// First cell of the first line, taken from column typeColumn.
        /// </summary>
        public string Type { get { return type; } }
        public Dictionary<int, Dictionary<string, string>> DataSet { get { return dataSet; } }
    }
}
