/*
 * Reads and writes CSV tables whose first line holds column types, the second column names, and
 * the rest data records. The readers skip lines whose text after leading quotes begins with '#'.
 * They join records that span several lines with ReadRecord, split them with GetRow, and turn
 * cells into values with ToType and DeserializeObject. SaveCSV writes the same layout through
 * SerializeObject. Parsed rows are dictionaries from column name to value, which Dict2Obj and
 * Dict2ObjList copy onto public fields and properties by name. Non-string values go through
 * JsonUtils, so its settings shape the cell text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Reflection;

namespace Common
{
	// 加载csv配置
	public class CsvUtils
	{
		/// <summary>
		/// Every path handed to OpenCSV and OpenCSVList passes through here and comes back
		/// unchanged.
		/// </summary>
		public static string WrapCsvPath(string path)
		{
			return path;
		}

		/**
         *  保存csv
         *  @param dataType 列的类型
         *  @param head 列的名称
         *  @param content 内容,内容必须有key
        */
        public static void SaveCSV(List<string> dataType, List<string> head, List<Dictionary<string, object>> content, string fullPath)
        {
            // Missing parent directories are created and any existing file is overwritten. Each
            // data row emits one cell per head entry in head order. A key absent from the row
            // gives an empty cell, and keys not listed in head are dropped. For example, head [Id,
            // Name] with row {Id: 1, Name: a"b} writes 1,"a""b".
            FileInfo fi = new FileInfo(fullPath);
            if (!fi.Directory.Exists)
            {
                fi.Directory.Create();
            }

            var fileStream = new FileStream(fullPath, FileMode.Create, FileAccess.Write);
            var sw = new StreamWriter(fileStream, Encoding.UTF8);
            //开始写入  
            try
            {
                //类型
                string strContent = "";
                for (int i = 0; i < dataType.Count; i++)
                {
                    // Type and column names are wrapped in quotes without doubling any inner
                    // quotes.
                    strContent += string.Format("\"{0}\"", dataType[i]);
                    if (i < dataType.Count - 1)
                    {
                        strContent += ",";
                    }
                }
                sw.WriteLine(strContent);
                
                //表头
                strContent = "";
                for (int i = 0; i < head.Count; i++)
                {
                    strContent += string.Format("\"{0}\"", head[i]);
                    if (i < head.Count - 1)
                    {
                        strContent += ",";
                    }
                }
                sw.WriteLine(strContent);

                //表内容
                for (int i = 0; i < content.Count; i++)
                {
                    Dictionary<string, object> row = content[i];
                    strContent = "";
                    for (int k = 0; k < head.Count; k++)
                    {
                        string strTemp = "";
                        if (row.ContainsKey(head[k]))
                        {
                            strTemp = SerializeObject(row[head[k]]);
                        }
                        strContent += strTemp;
                        if (k < head.Count - 1)
                        {
                            strContent += ",";
                        }
                    }
                    sw.WriteLine(strContent);
                }
            }
            finally
            {
                // Closing the writer flushes buffered text before the stream is closed.
                sw.Close();
                fileStream.Close();
            }
        }

        // 读取完整的一条记录（引号内可含换行）
        private static string ReadRecord(StreamReader sr, string lineText)
        {
            string next;
            // Split('"') yields one more piece than there are quote characters. While that count
            // is odd, a quoted cell is still open, so the next physical line is appended after a
            // newline. For example, 1,"hello followed by world" becomes 1,"hello\nworld". End of
            // stream stops the loop with whatever text was gathered.
            while ((lineText.Split('"').Length - 1) % 2 != 0 && (next = sr.ReadLine()) != null)
            {
                lineText += "\n" + next;
            }
            return lineText;
        }

        // 序列化对象
        private static string SerializeObject(object obj)
        {
            // Null becomes an empty cell, which the readers skip, so the key is absent after a
            // round trip.
            if (obj == null)
            {
                return "";
            }

            if (obj is string)
            {
                return string.Format("\"{0}\"", (obj as string).Replace("\"", "\"\""));
            }

            if (obj.GetType().IsEnum)
            {
                return string.Format("\"{0}\"", obj.ToString());
            }

            // Numbers and booleans stay bare. JSON objects and arrays are quoted with inner quotes
            // doubled, so a dictionary {"a":1} becomes "{""a"":1}".
            var ret = JsonUtils.ToJson(obj);
            if (ret.StartsWith("{") || ret.StartsWith("["))
            {
                return string.Format("\"{0}\"", ret.Replace("\"", "\"\""));
            }
            return ret;
        }

        //反序列化对象（s是string 转 ntype
        private static object DeserializeObject(string str, Type type)
        {
            // A column whose type ToType couldn't resolve stores null for every non-empty cell.
            if (type == null)
            {
                return null;
            }
            if (type == typeof(string))
            {
                // Callers pass only non-empty cells, so str[0] is in range. For example, the cell
                // "a""b" loses its outer quotes and becomes a"b.
                if (str[0] == '"' && str[str.Length - 1] == '"')
                {
                    str = str.Substring(1, str.Length - 2);
                }
                str = str.Replace("\"\"", "\"");
                return str;
            }
            // Other types keep any outer quotes and are parsed as JSON after their inner quotes
            // are un-doubled.
            str = str.Replace("\"\"", "\"");
            return JsonUtils.FromJson(str, type);

        }
        /// <summary>
        /// Matches by substring in the order float, int, string, bool, so the first name contained
        /// wins. Anything else logs an error and yields null.
        /// </summary>
        private static Type ToType(string str)
        {
            if (str.Contains("float"))
            {
                return typeof(float);
            }
            else if (str.Contains("int"))
            {
                return typeof(int);
            }
            else if (str.Contains("string"))
            {
                return typeof(string);
            }
            else if (str.Contains("bool"))
            {
                return typeof(bool);
            }
            LogUtils.Error("Unsupported csv type: " + str);
            return null;
        }

        /// <summary>
        /// Indexes records by the value of the column named key, cast to T. T must be exactly the
        /// column's runtime type, such as int for an int column, or the cast throws. A record whose
        /// key cell is empty is left out, and a repeated key makes Dictionary.Add throw. Closing
        /// the reader also closes fs.
        /// </summary>
        public static Dictionary<T, Dictionary<string, object>> OpenCSV<T>(Stream fs, string key)
        {
            Dictionary<T, Dictionary<string, object>> ret = new Dictionary<T, Dictionary<string, object>>();

            StreamReader sr = new StreamReader(fs, Encoding.UTF8);
            try
            {
                string lineText = "";
                string[] row = null;
                string[] heads = null;
                string[] types = null;
                List<Type> typeList = new List<Type>();
                int columnAmount = 0;
                bool bTypes = true;
                bool bFeilds = false;
                while ((lineText = sr.ReadLine()) != null)
                {
                    // This check runs before the type and head lines are taken, so comment lines
                    // may precede them.
                    if (lineText.TrimStart('"').StartsWith("#"))
                    {
                        continue;
                    }
                    if (bTypes)
                    {
                        // The type line is split on plain commas, so a type name can't contain a
                        // comma. Surrounding quotes are stripped.
                        types = lineText.Split(',');
                        bTypes = false;
                        bFeilds = true;
                        columnAmount = types.Length;
                        for (int i = 0; i < types.Length; i++)
                        {
                            if (types[i].StartsWith("\""))
                            {
                                types[i] = types[i].Substring(1, types[i].Length - 2);
                            }
                            var type = ToType(types[i]);
                            typeList.Add(type);
                        }
                        continue;

                    }
                    else if (bFeilds)
                    {
                        heads = lineText.Split(',');
                        bFeilds = false;
                        // From here on, the head count rather than the type count bounds the
                        // columns read per record.
                        columnAmount = heads.Length;
                        for (int i = 0; i < heads.Length; i++)
                        {
                            if (heads[i].StartsWith("\""))
                            {
                                heads[i] = heads[i].Substring(1, heads[i].Length - 2);
                            }
                        }
                        continue;
                    }
                    Dictionary<string, object> oneRow = new Dictionary<string, object>();
                    lineText = ReadRecord(sr, lineText);
                    row = GetRow(lineText, heads.Length);
                    for (int i = 0; i < columnAmount; ++i)
                    {
                        // An empty cell is skipped, so the row dictionary simply lacks that
                        // column.
                        if (row[i].Length == 0) {
                            continue;
                        }
                        string sheadName = heads[i];
                        object oCellValue = DeserializeObject(row[i], typeList[i]);
                        if (sheadName == key)
                        {
                            // The row is registered before later columns are filled. It is the
                            // same dictionary, so those columns still show up through ret.
                            ret.Add((T)oCellValue, oneRow);
                        }
                        oneRow[sheadName] = oCellValue;
                    }
                }
            }
            finally
            {
                sr.Close();
            }
            return ret;
        }

        /// <summary>
        /// Reflection lookups are done once per call and reused for every dictionary in the list.
        /// </summary>
        public static List<T> Dict2ObjList<T>(List<Dictionary<string, object>> list) where T : new()
        {
            List<T> ret = new List<T>();
            Type type = typeof(T);
            var fields = type.GetFields();
            var props = type.GetProperties();
            foreach (var dict in list)
            {
                var obj = new T();
                FillObj(dict, obj, fields, props);
                ret.Add(obj);
            }
            return ret;
        }

        // 指定泛型类型
        public static T Dict2Obj<T>(Dictionary<string, object> dict) where T : new()
        {
            var t = new T();
            Type type = typeof(T);
            var fields = type.GetFields();
            var props = type.GetProperties();
            FillObj(dict, t, fields, props);
            return t;
        }

        // 不指定泛型类型
        public static object Dict2Obj(Dictionary<string, object> dict, Type type)
        {
            // The type needs a public parameterless constructor; otherwise GetConstructor returns
            // null.
            var ret = type.GetConstructor(Type.EmptyTypes).Invoke(null);
            var fields = type.GetFields();
            var props = type.GetProperties();
            FillObj(dict, ret, fields, props);
            return ret;
        }

        // 填充对象
        private static void FillObj(Dictionary<string, object> dict, object obj, FieldInfo[] fields, PropertyInfo[] props)
        {
            // A null dictionary leaves the object with its constructor defaults.
            if (dict == null)
            {
                return;
            }
            // Members are matched to keys by exact name, and dictionary entries with no matching
            // member are ignored.
            foreach (var field in fields)
            {
                if (dict.ContainsKey(field.Name))
                {
                    field.SetValue(obj, ToValue(field.FieldType, dict[field.Name]));
                }
            }
            foreach (var prop in props)
            {
                if (dict.ContainsKey(prop.Name))
                {
                    prop.SetValue(obj, ToValue(prop.PropertyType, dict[prop.Name]), null);
                }
            }
        }

        private static object ToValue(Type type, object sourceValue)
        {
            // Enum targets expect the value to be the member name held as a string.
            if (type.IsEnum)
            {
                return Enum.Parse(type, (string)sourceValue);
            }
            // Values that aren't strings are returned as they are, as is any value for a string
            // target.
            if (type == typeof(string) || !(sourceValue is string))
            {
                return sourceValue;
            }
            if (type == typeof(DateTime))
            {
                var dateStr = sourceValue as string;
                if (string.IsNullOrEmpty(dateStr))
                {
                    // An empty date string maps to Const.DATETIME_NONE instead of failing to
                    // parse.
                    return Const.DATETIME_NONE;
                }
                return DateTime.Parse(dateStr);
            }
            // Any other target type reads the string as JSON.
            return JsonUtils.FromJson((string)sourceValue, type);
        }

        public static Dictionary<T, Dictionary<string, object>> OpenCSV<T>(string filePath, string key)
		{
			filePath = WrapCsvPath(filePath);
			Stream fs = ResourceUtils.GetFileStream(filePath);
			// Returns null when ResourceUtils gives no stream for the path.
			if (fs == null) {
				return null;
			}
			var dict = OpenCSV<T>(fs, key);
			fs.Close();
			return dict;
		}

        public static List<Dictionary<string, object>> OpenCSVList(string filePath)
        {
            List<string> types, heads;
            // Discards the type and column name lists the full overload reports.
            return OpenCSVList(filePath, out types, out heads);
        }

		// csv转化为dict. types,heads 类型，字段名
		public static List<Dictionary<string, object>>  OpenCSVList(string filePath, out List<string> dataTypes, out List<string> heads, bool wrapCsvPath = true)
		{
            // Passing false skips WrapCsvPath, so the path is used exactly as given.
            if (wrapCsvPath)
            {
                filePath = WrapCsvPath(filePath);
            }

			List<Dictionary<string, object>> ret = new List<Dictionary<string, object>> ();
			Stream fs = ResourceUtils.GetFileStream (filePath);
            // Both out lists are null along with the result when no stream is found.
            if (fs == null)
            {
                dataTypes = null;
                heads = null;
                return null;
            }
            dataTypes = new List<string>();
            heads = new List<string>();
			StreamReader sr = new StreamReader (fs, Encoding.UTF8);
			try
			{
			    string lineText = "";
			    string[] row = null;
				string[] titles = null;
			    string[] types = null;
			    List<Type> typeList = new List<Type>();
			    int columnAmount = 0;
			    bool bTypes = true;
				bool bFeilds = false;
				while ((lineText = sr.ReadLine ()) != null)
				{
					if (lineText.TrimStart('"').StartsWith("#"))
					{
						continue;
					}
				    if (bTypes)
				    {
				        types = lineText.Split(',');
						bTypes = false;
						bFeilds = true;
				        columnAmount = types.Length;
				        for (int i = 0; i < types.Length; i++)
				        {
				            if (types[i].StartsWith("\""))
				            {
				                types[i] = types[i].Substring(1, types[i].Length - 2);
				            }
				            var type = ToType(types[i]);
				            typeList.Add(type);
                            // Type names are recorded after quote stripping, so they can be passed
                            // straight back to SaveCSV as dataType.
                            dataTypes.Add(types[i]);
                        }
				        continue;
				    }
				    else if (bFeilds)
				    {
				        titles = lineText.Split(',');
				        bFeilds = false;
				        columnAmount = titles.Length;
				        for (int i = 0; i < titles.Length; i++)
				        {
				            if (titles[i].StartsWith("\""))
				            {
				                titles[i] = titles[i].Substring(1, titles[i].Length - 2);
				            }
                            heads.Add(titles[i]);
				        }
				        continue;
				    }
				    Dictionary<string, object> oneRow = new Dictionary<string, object>();
					lineText = ReadRecord(sr, lineText);
					row = GetRow(lineText, titles.Length);
					for (int i = 0; i < columnAmount; ++i)
					{
					    if (row[i].Length == 0)
					    {
					        continue;
					    }
						string sheadName = titles [i];
						object oCellValue = DeserializeObject(row[i], typeList[i]);
						oneRow[sheadName] = oCellValue;
					}
					// Unlike the keyed reader, every record is kept in file order, even when all
					// its cells are empty.
					ret.Add (oneRow);
				}
			}
			finally
			{
				sr.Close ();
				fs.Close ();
			}
			return ret;
		}

        //获取一行
        public static string[] GetRow(string line, int cnt)
        {
            // When the plain split already has cnt pieces, it is returned as is, quotes and all.
            // Only a count mismatch triggers rejoining of quoted cells that contain commas.
            string[] split = line.Split(',');
            // 不存在不完整的行
            if (split.Length == cnt)
            {
                return split;
            }
            // 存在不完整的行拼成列表
            List<string> pList = new List<string>();
            // 记录 " 的数量
            int quotationCnt = 0; 
            int findRightCnt = 0;
            bool bThreeQuote = false;
            for (int i = 0; i < split.Length; i++)
            {
                // 可以加入到结果
                if(split[i].IndexOf("\"") == -1 || (!bThreeQuote&& split[i][0] != '"'))
                {
                    pList.Add(split[i]);
                    continue;
                }
                //该行可以以""拼接
                //计算 " 的数量
                quotationCnt = 0;
                string temp = split[i];
                for (int j = 0; j < temp.Length; j++)
                {
                    if (temp[j] == '"')
                    {
                        quotationCnt += 1;
                    }
                }
                //会 "{}"， ""9999"" ,{}
                if (quotationCnt % 2 == 0)
                {
                    // An even quote count means the quoted text closes within this piece.
                    pList.Add(split[i]);
                    continue;
                }
                // 开始拼接
                bThreeQuote = true;
                // Starting from the opening piece, each following piece adds its quotes to the
                // count until one ends with a quote and the total is even. The pieces in between
                // are then rejoined with commas. For example, 1,"a,b",2 with cnt 3 splits into 1 /
                // "a / b" / 2, and the middle two rebuild "a,b". If no piece closes the cell,
                // those pieces are dropped.
                findRightCnt = i;
                ++i;
                for (i = findRightCnt + 1; i < split.Length; i++)
                {
                    temp = split[i];
                    for (int j = 0; j < temp.Length; j++)
                    {
                        if (temp[j] == '"')
                        {
                            quotationCnt += 1;
                        }
                    }
                    // 以"结尾，并且""数量正确
                    if (split[i].Length > 0 && split[i][split[i].Length - 1] == '"' && quotationCnt % 2 == 0)
                    {
                        var sb = new StringBuilder();
                        for(;findRightCnt <= i;findRightCnt ++)
                        {
                            sb.Append(split[findRightCnt]);
                            if(findRightCnt != i)
                            {
                                sb.Append(",");
                            }
                        }
                        pList.Add(sb.ToString());
                        // Both loops share i, so the outer loop resumes after the closing piece.
                        break;
                    }
                }
            }
            return pList.ToArray();
        }
    }
}
