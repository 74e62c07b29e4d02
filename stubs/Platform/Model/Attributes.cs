// Stand-in for the platform's entity mapping attributes: TableMap (an EntityManager's table and
// its SQL), ColumnMap (a mapped column and the control it binds to), DataMember/EntityType/
// Association (the same for EntityObject entities).
using System;
using BraraRia.N_MISPRO.Data;

namespace BraraRia.N_MODEL.Page
{
    /// <summary>Table of an EntityManager entity and the SQL that lists, loads and writes its rows.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class TableMapAttribute : System.Attribute
    {
        public string DB { get; set; } = "DBERP";
        public string DbTableName { get; set; } = "";
        public int Umid { get; set; }
        public bool IsWorkFlow { get; set; }
        public bool IsAttach { get; set; }
        public bool UseWhr { get; set; }
        public string QuerySelSql { get; set; } = "";
        public string TreeQuerySelSql { get; set; } = "";
        public string EntitySelSql { get; set; } = "";
        public string InsertSql { get; set; } = "";
        public string UpdateSql { get; set; } = "";
        public string DeleteSql { get; set; } = "";
        public string DefaultFilter { get; set; } = "";
        public string DOCFJSFieldName { get; set; } = "";
        public string DOCGRPIDFieldName { get; set; } = "";

        public TableMapAttribute Clone() { return (TableMapAttribute)MemberwiseClone(); }
    }

    /// <summary>One mapped column: its database field, the control showing it and its rules.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class ColumnMapAttribute : System.Attribute
    {
        public string DbField { get; set; } = "";
        public string CtrlName { get; set; } = "";
        public string DbTitle { get; set; } = "";
        public FieldType Type { get; set; }
        public string DefaultValue { get; set; } = "";
        public bool IsAllowNull { get; set; } = true;
        public bool IsKey { get; set; }
        public int Length { get; set; }
        public bool PrintVisible { get; set; } = true;
    }

    /// <summary>One mapped column of an EntityObject entity.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = true, Inherited = true)]
    public class DataMemberAttribute : System.Attribute
    {
        public string DbField { get; set; } = "";
        public string DbTitle { get; set; } = "";
        public bool IsKey { get; set; }
        public DbColumnType DbType { get; set; }
        public int Len { get; set; }
        public bool IsNullable { get; set; } = true;
        public string DefValue { get; set; } = "";
        public string CtlName { get; set; } = "";
        public FieldType CtlType { get; set; }
        public bool PrintVisible { get; set; } = true;
    }

    /// <summary>Table of an EntityObject entity.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public class EntityTypeAttribute : System.Attribute
    {
        public string Db { get; set; } = "DBERP";
        public string Table { get; set; } = "";
        public bool IsWf { get; set; }
        public bool IsWhr { get; set; }
        public bool IsAttach { get; set; }
        public string WhrPrefix { get; set; } = "";
        public string DocGrpId { get; set; } = "";
        public string DocFjs { get; set; } = "";
    }

    /// <summary>A detail entity held by a bill entity, joined on ThisKey = OtherKey.</summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, Inherited = true)]
    public class AssociationAttribute : System.Attribute
    {
        public string Name { get; set; } = "";
        public string Storage { get; set; } = "";
        public string ThisKey { get; set; } = "";
        public string OtherKey { get; set; } = "";
        public bool DeleteOnNull { get; set; }
    }
}
