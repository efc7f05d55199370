/// <summary>
/// Binds an AiComponent to its GameObject, adding nothing to the base.
/// </summary>
public class MyAi : MyComponent<Common.AiComponent, Common.EcComponentInfo>
{

}
