/*
 * Two attributes: RequireAttribute lists up to three component types, and Check tests that an
 * entity has every one of them; ServerOnlyAttribute carries no data and serves only as a marker.
 */
using System;

namespace Common
{
    public class RequireAttribute : Attribute
    {
        public Type Type1;
        public Type Type2;
        public Type Type3;
        public RequireAttribute(Type type1, Type type2 = null, Type type3 = null)
        {
            Type1 = type1;
            Type2 = type2;
            Type3 = type3;
        }
        public bool Check(EcEntity entity)
        {
            if (entity.GetComponent(Type1) == null)
            {
                return false;
            }
            // Optional types left null are skipped, so only Type1 is mandatory.
            if (Type2 != null && entity.GetComponent(Type2) == null)
            {
                return false;
            }
            if (Type3 != null && entity.GetComponent(Type3) == null)
            {
                return false;
            }
            return true;
        }
    }
    public class ServerOnlyAttribute : Attribute
    {
    }
}
