/*
 * Holds one function_limit.csv row: a condition and threshold gating one indexed function.
 */
namespace Common
{
    public class FunctionLimitInfo
    {
        public FunctionType Type;
        // 功能定义的序号
        public int Index;
        public LimitCondition Condition;
        public int Val;
    }
}
