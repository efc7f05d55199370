/*
 * Backs SettingManager with PlayerPrefs, adding bool accessors stored as ints and a language
 * getter that always returns "zh_CN".
 */
using UnityEngine;

public class SettingManagerRegister
{
    public static void Register()
    {
        SettingManager.Instance.Register(
            PlayerPrefs.SetInt,
            PlayerPrefs.SetFloat,
            PlayerPrefs.SetString,
            SetBool,
            PlayerPrefs.GetInt,
            PlayerPrefs.GetFloat,
            PlayerPrefs.GetString,
            GetBool,
            PlayerPrefs.HasKey,
            GetCurrentLange);
    }

    public static void SetBool(string key, bool b)
    {
        PlayerPrefs.SetInt(key, b ? 1 : 0);
    }

    public static bool GetBool(string key)
    {
        // Any non-zero int reads as true; a missing key reads 0 from PlayerPrefs and so gives
        // false.
        return PlayerPrefs.GetInt(key) != 0;
    }

    public static string GetCurrentLange()
    {
        return "zh_CN";
    }
}
