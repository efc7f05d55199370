/*
 * Resolves its template once, either from the language table or, when no key is set, from its own
 * initial text, and formats that template on demand.
 */
using UnityEngine.UI;

// 多语言文本：显示 myKey 对应的文本；Format 把参数填进文本里的 {0}、{1}…
public class MultiLanguageText : Text
{
    public string myKey;

    private string myTemplate;

    private string Template
    {
        get
        {
            if (myTemplate == null)
            {
                myTemplate = string.IsNullOrEmpty(myKey) ? text : LanguageManager.Instance.GetText(myKey);
            }
            return myTemplate;
        }
    }

    void Awake()
    {
        if (myTemplate == null) // 面板的 OnEnable 可能先于它的 Awake 已经 Format 过
        {
            text = Template;
        }
    }

    public void Format(params object[] args)
    {
        // Example: template "Lv {0}" with Format(5) shows "Lv 5".
        text = string.Format(Template, args);
    }
}
