/*
 * Pairs a changed component with its entity id, captured at construction, so the component must
 * already have an Entity.
 */
namespace Common
{
    public class ComponentDirtyInfo
    {
        public int EntityId;
        public EcComponent Component;
        public ComponentDirtyInfo(EcComponent component)
        {
            this.EntityId = component.Entity.Id;
            this.Component = component;
        }
    }
}
