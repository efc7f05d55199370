/*
 * Loads localized text tables and answers text lookups by key and language. Init must run before
 * any lookup: it rebuilds Dict from each CSV in myPathArray, loads the list of languages, and maps
 * ErrCode values to their field names so codes become text keys. A lookup that misses falls back
 * to the key itself, to null, or to the unknown-error text, depending on the method.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using System.Reflection;

public class LanguageManager
{
    public static LanguageManager Instance = new LanguageManager();
    /// <summary>
    /// Maps a text key to a row of column name to cell text; the language name selects the column.
    /// </summary>
    public Dictionary<string, Dictionary<string, object>> Dict = new Dictionary<string, Dictionary<string, object>>();
    public Dictionary<string, Dictionary<string, object>> LanguageDict = new Dictionary<string, Dictionary<string, object>>();
	private Dictionary<int, string> ErrorCodeDict = new Dictionary<int,string>();

	/*
     * 请枚举所有的语言配置, 或者使用工具程序生成自动代码
     * 如果该文件没有翻译, 请翻译成原语言, 来保持所有的文件完整性
     * 如果该语言文件, 不在以下列表中, 将不会被处理
     */
    private string[] myPathArray = new string[]
    {
        "text.csv", 
    };
    
    public void Init()
    {
		Dict.Clear();
        foreach (var path in myPathArray)
        {
			var lanDict = CsvUtils.OpenCSV<string>("Config/" + path, "key");
	        AddToDict(lanDict);
        }
        LanguageDict = CsvUtils.OpenCSV<string>("Config/language_list.csv", "language");
		GenerateErrCodeStringDict();
    }
	
	private void AddToDict(Dictionary<string, Dictionary<string,object>> dict)
	{
		foreach (var i in dict)
        {
            var langDict = i.Value;

            var keys = new List<string>(langDict.Keys);
            foreach (string key in keys)
            {
                // Turns the two-character sequence backslash-n written in the CSV into a real line
                // break.
                langDict[key] = (langDict[key] as string).Replace("\\n", "\n");
            }

            string id = i.Key.TrimEnd(); // '\r'

            if (Dict.ContainsKey(id))
            {
                LogUtils.Warn("Language config duplicate, key: " + id);
            }
            // A duplicate key is only warned about; the row read later replaces the earlier one.
            Dict[id] = i.Value;
        }
	}
	
	private void GenerateErrCodeStringDict()
	{
		ErrorCodeDict.Clear();
		var codeReflect = typeof(ErrCode);
		var fields = codeReflect.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.FlattenHierarchy);
		foreach (var field in fields)
		{
			// Each field's value is unboxed as int and mapped to the field's name; if two fields
			// share a value, the one listed later wins.
			ErrorCodeDict[(int)field.GetValue(null)] = field.Name;
		}
	}
    
    public string GetText(string key, string language)
    {
		if(string.IsNullOrEmpty(key))
		{
			return "";
		}
        
		Dictionary<string, object> dict = null;

        object value;
        if (Dict.TryGetValue(key, out dict) && dict.TryGetValue(language, out value))
        {
            return value.ToString();
        }
        else
        {
            // A missing key, or a key without a column for that language, returns the key itself,
            // so untranslated text shows its key.
            return key;
        }
    }

	public bool HasText(string key)
	{
		if(string.IsNullOrEmpty(key))
		{
			return false;
		}

		return Dict.ContainsKey(key);
	}

    public List<string> FindTextByKey(string key)
    {
        var results = new List<string>();

        foreach(var pair in Dict)
        {
            // Substring match, ordinal and case-sensitive; an empty key matches every entry.
            if (pair.Key.Contains(key))
            {
                results.Add(pair.Key);
            }
        }

        return results;
    }

    public string GetTextOrNull(string key, string language)
    {
        Dictionary<string, object> dict = null;
        if (Dict.TryGetValue(key, out dict))
        {
            object value;
            if (dict.TryGetValue(language, out value))
            {
                return value.ToString();
            }
            else
            {
                // Unlike GetText, only a wholly unknown key gives null; a known key without this
                // language still returns the key.
                return key;
            }
        }
        else
        {
            return null;
        }
    }

    public string GetText(string key)
    {
        return GetText(key, SettingManager.Instance.Language);
    }

    public string GetTextOrNull(string key)
    {
        return GetTextOrNull(key, SettingManager.Instance.Language);
    }

	public string GetErrText(int code)
	{
		string key;
		if(ErrorCodeDict.TryGetValue(code, out key))
		{
			// The ErrCode field name doubles as the text key.
			return GetText(key);
		}
		// Codes with no matching ErrCode field fall back to the text for ErrUnknown.
		return GetText(ErrorCodeDict[ErrCode.ErrUnknown]);
	}

	public string GetErrTextParam(int code, params string[] args)
	{
		string key;
		if(ErrorCodeDict.TryGetValue(code, out key))
		{
			string textFormat = GetText(key);
			return string.Format(textFormat, args);
		}
		
		// For unknown codes the args are ignored and the unknown-error text comes back
		// unformatted.
		return GetText(ErrorCodeDict[ErrCode.ErrUnknown]);
	}

	public string GetErrorCode(int code)
	{
		string key = null;
		ErrorCodeDict.TryGetValue(code, out key);
		if(key != null)
		{
			return key;
		}
		return "";
	}
    
    public List<string> GetLanguageList()
    {
        return new List<string>(LanguageDict.Keys);
    }
    
    public string GetEnumName(object obj)
    {
        // For an enum value the key is TypeName.ValueName; for example, the value Fast of an enum
        // Speed looks up "Speed.Fast".
        return GetText(obj.GetType().Name + "." + obj.ToString());
    }
}
