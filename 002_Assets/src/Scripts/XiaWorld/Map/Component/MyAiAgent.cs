/// <summary>
/// Binds an AiAgentComponent to its GameObject, adding nothing to the base.
/// </summary>
public class MyAiAgent : MyComponent<Common.AiAgentComponent, Common.EcComponentInfo>
{
}
