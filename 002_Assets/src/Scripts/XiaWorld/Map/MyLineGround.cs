/// <summary>
/// Binds a LineGroundComponent and its LineGroundComponentInfo, adding nothing to the base.
/// </summary>
public class MyLineGround : MyComponent<Common.LineGroundComponent, Common.LineGroundComponentInfo>
{
}
