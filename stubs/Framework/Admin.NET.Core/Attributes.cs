// Stand-in for Admin.NET.Core's markers and enums that the plug-in uses.
namespace Admin.NET.Core;

/// <summary>Keeps an entity out of the table creation at start: its table belongs to another system.</summary>
[AttributeUsage(AttributeTargets.Class)]
public class IgnoreTableAttribute : Attribute { }

/// <summary>Marks a seed class whose rows are added at start when their Id is missing.</summary>
[AttributeUsage(AttributeTargets.Class)]
public class IncreSeedAttribute : Attribute { }

/// <summary>Marks a controller whose results are returned as they are, with no unified envelope.</summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
public class NonUnifyAttribute : Attribute { }

public interface ISqlSugarEntitySeedData<TEntity> where TEntity : class, new()
{
    IEnumerable<TEntity> HasData();
}

public enum StatusEnum { Enable = 1, Disable = 2 }

public enum YesNoEnum { Y = 1, N = 2 }

public enum MenuTypeEnum { Dir = 1, Menu = 2, Btn = 3 }

public static class CommonUtil
{
    /// <summary>A hash of the text that is the same in every process (FNV-1a), added to a base number.</summary>
    public static long GetFixedHashCode(string text, long startNumber = 0)
    {
        uint hash = 2166136261;
        foreach (var b in System.Text.Encoding.UTF8.GetBytes(text)) hash = (hash ^ b) * 16777619;
        return startNumber + (hash & 0x7fffffff);
    }
}
