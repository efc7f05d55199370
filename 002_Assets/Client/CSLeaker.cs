using System.Collections.Generic;

// 泄漏检查：界面脚本创建时登记，被回收时注销；Counts 里剩下的就是还活着的
public class CSLeaker
{
    public static readonly Dictionary<string, int> Counts = new Dictionary<string, int>();

    private readonly string myName;

    private CSLeaker(string name)
    {
        myName = name;
    }

    public static CSLeaker Create(object owner)
    {
        string name = owner.GetType().Name;
        lock (Counts)
        {
            Counts.TryGetValue(name, out int count);
            Counts[name] = count + 1;
        }
        return new CSLeaker(name);
    }

    ~CSLeaker()
    {
        lock (Counts)
        {
            Counts[myName]--;
        }
    }
}
