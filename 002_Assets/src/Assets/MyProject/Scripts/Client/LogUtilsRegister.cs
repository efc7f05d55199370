/*
 * Routes LogUtils' five levels into the Unity console, prefixing each message with local minutes,
 * seconds and milliseconds.
 */
using Common;
using System;
using UnityEngine;

public class LogUtilsRegister
{
    public static void Register()
    {
        LogUtils.RegisterLogger(Debug, Info, Warn, Error, Exception);
    }

    public static void Debug(object err)
    {
        // The method named Debug hides UnityEngine.Debug inside this class, hence the full name.
        UnityEngine.Debug.Log(Format(err));
    }

    public static void Info(object err)
    {
        UnityEngine.Debug.Log(Format(err));
    }

    public static void Warn(object err)
    {
        UnityEngine.Debug.LogWarning(Format(err));
    }

    public static void Error(object err)
    {
        UnityEngine.Debug.LogError(Format(err));
    }

    private static string Format(object msg)
    {
        DateTime dt = DateTime.Now;
        // At 10:12:34.056 this gives "12:34 56 msg"; milliseconds are not zero-padded and the hour
        // is left out.
        return String.Format("{0} {1} {2}", dt.ToString("mm:ss"), dt.Millisecond, msg);
    }

    public static void Exception(object err, Exception exception)
    {
        UnityEngine.Debug.LogError(Format(err));
        UnityEngine.Debug.LogException(exception);
    }
}
