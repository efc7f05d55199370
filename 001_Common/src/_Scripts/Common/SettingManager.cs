/*
 * Stores and reads user settings by string key through storage delegates supplied from outside via
 * Register, so the class holds no values itself. Setters box the value, dispatch on its runtime
 * type to the matching delegate, then raise OnSettingChanged with the key. Reads ask HasValue
 * first and fall back to GetDefaultValue, which gives default(T) except for the language key.
 * Register must run before any property, SetValue or GetValue call, because those paths invoke the
 * delegates directly.
 */
using System;
using Common;
public class SettingManager
{
    /// <summary>
    /// These keys are used both as storage keys and as the argument passed to OnSettingChanged.
    /// </summary>
    public const string SOUND = "sound";
    public const string MUSIC = "music";
    public const string LANGUAGE = "language";
    /// <summary>
    /// No typed property wraps this key, so it is only reached through SetValue and GetValue by
    /// key.
    /// </summary>
    public const string UI_PADDING = "ui_padding";
    public const string BATTLE_SPEED = "battle_speed";
    private SetValueDel<int> SetInt;
    private SetValueDel<float> SetFloat;
    private SetValueDel<string> SetString;
    private SetValueDel<bool> SetBool;
    private GetValueDel<int> GetInt;
    private GetValueDel<float> GetFloat;
    private GetValueDel<string> GetString;
    private GetValueDel<bool> GetBool;
    private HasValueDel HasValue;
    private GetLaunguageDel GetLaunguage;
    /// <summary>
    /// Raised with the key after every SetValue or SetValueEnum, including when SetValue only
    /// logged an unsupported type.
    /// </summary>
    public event System.Action<string> OnSettingChanged;
    public float Sound
    {
        get
        {
            return GetValue<float>(SettingManager.SOUND);
        }
        set
        {
            SetValue(SettingManager.SOUND, value);
        }
    }
    public float Music
    {
        get
        {
            return GetValue<float>(SettingManager.MUSIC);
        }
        set
        {
            SetValue(SettingManager.MUSIC, value);
        }
    }
    public int BattleSpeed
    {
        get
        {
            return GetValue<int>(SettingManager.BATTLE_SPEED);
        }
        set
        {
            SetValue(SettingManager.BATTLE_SPEED, value);
        }
    }
    /// <summary>
    /// Replaces all ten delegates together; calling it again swaps the backing storage for every
    /// later read and write.
    /// </summary>
    public void Register(SetValueDel<int> setInt, SetValueDel<float> setFloat, SetValueDel<string> setString, SetValueDel<bool> setBool, GetValueDel<int> getInt, GetValueDel<float> getFloat, GetValueDel<string> getString, GetValueDel<bool> getBool, HasValueDel hasValue, GetLaunguageDel getLaunguage)
    {
        SetInt = setInt;
        SetFloat = setFloat;
        SetString = setString;
        SetBool = setBool;
        GetInt = getInt;
        GetFloat = getFloat;
        GetString = getString;
        GetBool = getBool;
        HasValue = hasValue;
        GetLaunguage = getLaunguage;
    }
    /// <summary>
    /// Dispatch follows the boxed runtime type, so 1 goes to SetInt while 1f goes to SetFloat; the
    /// typed properties pass exact types, so Sound always uses the float setter.
    /// </summary>
    public void SetValue(string key, object value)
    {
        if (value is float)
        {
            SetFloat(key, (float)value);
        }
        else if (value is int)
        {
            SetInt(key, (int)value);
        }
        else if (value is string)
        {
            SetString(key, (string)value);
        }
        else if (value is bool)
        {
            SetBool(key, (bool)value);
        }
        else
        {
            LogUtils.Error("type is not support:" + value.GetType());
        }
        if (OnSettingChanged != null)
            OnSettingChanged(key);
    }

    /// <summary>
    /// Stores an enum's name as a plain string with no type dispatch; GetValueEnum parses it back.
    /// </summary>
    public void SetValueEnum(string key, string value)
    {
        SetString(key, value);
        if (OnSettingChanged != null)
            OnSettingChanged(key);
    }
    /// <summary>
    /// Example: reading Sound while the key is absent makes HasValue false and returns default
    /// float 0f, while an absent Language returns whatever GetLaunguage yields.
    /// </summary>
    public T GetValue<T>(string key) where T : System.IComparable
    {
        if (!HasValue(key))
        {
            return GetDefaultValue<T>(key);
        }
        object val = null;
        if (typeof(T) == typeof(float))
        {
            val = GetFloat(key);
        }
        else if (typeof(T) == typeof(int))
        {
            val = GetInt(key);
        }
        else if (typeof(T) == typeof(string))
        {
            val = GetString(key);
        }
        else if (typeof(T) == typeof(bool))
        {
            // A bool is read through the int getter and is true only when the stored int equals 1.
            val = GetInt(key) == 1 ? true : false;
        }
        else
        {
            LogUtils.Error("type is not support:" + typeof(T));
        }
        return (T)val;
    }
    /// <summary>
    /// Unlike GetValue this skips HasValue: an absent or empty string and an unparseable name both
    /// give the default, the zero-valued member for an enum. Enum.Parse is case-sensitive here and
    /// also accepts numeric strings, so "2" yields the value 2.
    /// </summary>
    public T GetValueEnum<T>(string key) where T : System.IComparable
    {
        if (!typeof(T).IsEnum)
        {
            throw new System.ArgumentException("T must be an enumerated type");
        }
        var str = GetString(key);
        if (string.IsNullOrEmpty(str))
        {
            return GetDefaultValue<T>(key);;
        }
        T val = default(T);
        try
        {
            val = (T)Enum.Parse(typeof(T), str);
        }
        catch
        {
            val = GetDefaultValue<T>(key);
        }
        return val;
    }

    /// <summary>
    /// Gives 0, 0f, false or null; only the LANGUAGE key consults GetLaunguage, and casting that
    /// string to T requires T to be string.
    /// </summary>
    public T GetDefaultValue<T>(string key) where T : System.IComparable
    {
        object val = default(T);
        if (key == LANGUAGE)
        {
            val = GetLaunguage();
        }
        return (T)val;
    }
    public string Language
    {
        get
        {
            return GetValue<string>(SettingManager.LANGUAGE);
        }
        set
        {
            SetValue(SettingManager.LANGUAGE, value);
        }
    }
    /// <summary>
    /// Created eagerly as a shared instance, but still unusable until Register supplies the
    /// delegates.
    /// </summary>
    public static SettingManager Instance = new SettingManager();
    public delegate string GetLaunguageDel();
    public delegate T GetValueDel<T>(string key) where T : System.IComparable;
    public delegate bool HasValueDel(string key);
    public delegate void SetValueDel<T>(string key, T value) where T : System.IComparable;
}
