/*
 * Declares PetaPoco attribute classes whose constructors discard their arguments. At runtime they
 * carry no data except PrimaryKeyAttribute's public AutoIncrement field. Only IgnoreAttribute
 * restricts its targets, to properties.
 */
namespace PetaPoco
{
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class IgnoreAttribute : System.Attribute { }

    public class ColumnAttribute : System.Attribute
    {
        public ColumnAttribute(string str) { }
    }

    public class PrimaryKeyAttribute : System.Attribute
    {
        public bool AutoIncrement;
        public PrimaryKeyAttribute(string str) { }
    }

    public class TableNameAttribute : System.Attribute
    {
        public TableNameAttribute(string name) { }
    }
}
