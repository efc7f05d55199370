// 泄漏检查的句柄：界面脚本创建时拿一个（这里不做统计）
public class CSLeaker
{
    /// <summary>
    /// Each call returns a new, separate instance.
    /// </summary>
    public static CSLeaker Create(object owner)
    {
        return new CSLeaker();
    }
}
