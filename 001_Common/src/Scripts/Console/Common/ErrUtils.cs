/*
 * Maps an error code to display text through the language manager.
 */
namespace Common
{
    public class ErrUtils
    {
        public static string ErrStr(int errCode)
        {
            return LanguageManager.Instance.GetErrText(errCode);
        }
    }
}
