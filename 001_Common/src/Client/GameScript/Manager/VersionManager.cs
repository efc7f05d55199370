/*
 * Reads the client version string from Config/version.txt and compares version strings of the form
 * major.minor.hotfix, with an optional fourth number. Setting Version parses it into the four
 * public int fields, so Init must run before CheckVersion or GetReleaseNotes. The other helpers
 * take two strings and compare their dot-separated parts directly, some as text and some as
 * numbers.
 */
using System.Collections.Generic;
using Common;

public class VersionManager
{
    public static VersionManager Instance = new VersionManager();

    private string myVersion;

    public int FirstMainVersion;
    public int SecondMainVersion;
    public int HotFixVersion;
    public int SvnVersion;
    
    private string myConfigPath = "Config/version.txt";

    public string Version
    {
        get
        {
            return myVersion;
        }
        private set 
        {
            myVersion = value;
            // The parse result is ignored. The fields themselves are the out arguments, so a
            // failed parse keeps what was read before the failure; for example, "3.x" gives
            // FirstMainVersion 3 and SecondMainVersion 0.
            TryParseVersion(myVersion, out FirstMainVersion, out SecondMainVersion, out HotFixVersion, out SvnVersion);
        }
    }

    public void Init()
    {
       Version = ResourceUtils.LoadText(myConfigPath);
    }

    private bool TryParseVersion(string version, 
        out int firstMainVersion, out int secondMainVersion, out int hotfixVersion, out int svnVersion)
    {
        firstMainVersion = 0;
        secondMainVersion = 0;
        hotfixVersion = 0;
        svnVersion = 0;

        string[] tokenArray = version.Split('.');
        int len = tokenArray.Length;
        // A string with fewer than two parts fails and leaves all four values at 0.
        if (len < 2)
        {
            return false;
        }

        try
        {
            firstMainVersion = int.Parse(tokenArray[0]);
            secondMainVersion = int.Parse(tokenArray[1]);
            // The hotfix and fourth parts are optional and default to 0; parts past the fourth are
            // ignored.
            if (len > 2)
            {
                hotfixVersion = int.Parse(tokenArray[2]);
            }
            if (len > 3)
            {
                svnVersion = int.Parse(tokenArray[3]);
            }
        }
        catch
        {
            return false;
        }
        
        return true;
    }

    public int GetHotFixVersion(string version)
    {
        string[] tokenArray = version.Split('.');
        if (tokenArray.Length < 3)
        {
            return 0;
        }

        return int.Parse(tokenArray[2]);
    }

    /// <summary>
    /// 如果完整版本不同, 做完整更新
    /// </summary>
    public int CheckVersion(string version)
    {
        int firstMainVersion; 
        int secondMainVersion; 
        int hotfixVersion; 
        int svnVersion;

        if (TryParseVersion(version, out firstMainVersion, out secondMainVersion, out hotfixVersion, out svnVersion))
        {
            // A difference in major or minor means no match; for example, local 1.2.3 against
            // 1.3.0 gives ErrVersionNotMatch.
            if (firstMainVersion != FirstMainVersion || secondMainVersion != SecondMainVersion)
            {
                return ErrCode.ErrVersionNotMatch;
            }
            // Only a hotfix newer than the local one is refused: against local 1.2.3, "1.2.5"
            // gives ErrVersionIsOld and "1.2.1" gives Ok. The fourth part is never compared.
            if (hotfixVersion > HotFixVersion)
            {
                return ErrCode.ErrVersionIsOld;
            }

            return ErrCode.Ok;
        }
        else
        {
            return ErrCode.ErrVersionNotMatch;
        }
    }

    /// <summary>
    /// 服务器版本是大版本.小版本.hotfix版本, 客户端版本是大版本.小版本.hotfix版本
    /// 当服务器版本和客户端版本的大小版本号相同 并且 客户端的hotfix版本大于等于服务器的hotfix版本时返回true, 否则返回false
    /// </summary>
    public bool IsMatch(string serverVer, string clientVer)
    {
        string[] clientTokenArray = clientVer.Split('.');
        string[] serverTokenArray = serverVer.Split('.');
        if (clientTokenArray.Length < 3 || serverTokenArray.Length < 3)
        {
            return false;
        }

        // Major and minor are compared as text, so "01" and "1" differ. For example, server 1.2.3
        // with client 1.2.4 matches, and with client 1.2.2 it does not.
        for (int i = 0; i < 2; i++)
        {
            if (clientTokenArray[i] != serverTokenArray[i])
            {
                return false;
            }
        }
        if (int.Parse(clientTokenArray[2]) < int.Parse(serverTokenArray[2]))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// version2是大版本.小版本.hotfix版本
    /// 当version1和version2的元素完全相同时返回true, 否则返回false
    /// </summary>
    public bool IsSame(string ver1, string ver2)
    {
        string[] version2TokenArray = ver2.Split('.');
        string[] version1TokenArray = ver1.Split('.');
        if (version2TokenArray.Length < 3 || version1TokenArray.Length < 3)
        {
            return false;
        }

        for (int i = 0; i <= 2; i++)
        {
            if (version2TokenArray[i] != version1TokenArray[i])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 当版本的主版本和次版本不同时返回true, 否则返回false
    /// </summary>
    public bool NeedFullUpdate(string v1, string v2)
    {
        string[] tokenArray1 = v1.Split('.');
        string[] tokenArray2 = v2.Split('.');
        // A string with fewer than two parts always asks for a full update.
        if (tokenArray1.Length < 2 || tokenArray2.Length < 2)
        {
            return true;
        }

        for (int i = 0; i < 2; i++)
        {
            if (tokenArray1[i] != tokenArray2[i])
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// 服务器版本是大版本.小版本.hotfix版本, 客户端版本是大版本.小版本.hotfix版本
    /// 当服务器版本和客户端版本的hotfix版本不同且客户端版本的HOTFIX版本小于服务器版本的HOTFIX版本时返回true, 否则返回false
    /// </summary>
    public bool NeedHotUpdate(string serverVer, string clientVer)
    {
        string[] clientTokenArray = clientVer.Split('.');
        string[] serverTokenArray = serverVer.Split('.');
        if (clientTokenArray.Length < 3 || serverTokenArray.Length < 3)
        {
            return true;
        }

        // Only the hotfix parts are compared, as numbers; major and minor are not checked here.
        // For example, server "1.0.5" with client "2.0.1" gives true.
        if (int.Parse(clientTokenArray[2]) < int.Parse(serverTokenArray[2]))
        {
            return true;
        }
        return false;
    }

    public List<string> GetReleaseNotes()
    {
        // Candidates are all text keys containing releasenotes, in Dict's enumeration order.
        var results = LanguageManager.Instance.FindTextByKey("releasenotes");
        // Walking backwards lets RemoveAt run without skipping entries.
        for (int i = results.Count - 1; i >= 0; i--)
        {
            if (!IsMatchReleaseNotes(results[i], Version))
            {
                results.RemoveAt(i);
            }
        }
        return results;
    }

    private bool IsMatchReleaseNotes(string releaseNotes, string version)
    {
        releaseNotes = releaseNotes.Replace("releasenotes_", "");

        // Prefix match on the current Version: key releasenotes_1.2 is kept for version 1.2.3, and
        // also for 1.20.0, since only characters are compared.
        return version.StartsWith(releaseNotes);
    }
}
