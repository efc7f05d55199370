/// <summary>
/// Shorthand for a component whose info type is the plain EcComponentInfo.
/// </summary>
public class MyComponent<T> : MyComponent<T, Common.EcComponentInfo> where T : Common.EcComponent
{
}
