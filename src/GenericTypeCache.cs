using System;

static internal class GenericTypeCache
{
    /// <summary>
    /// Matches any construction of GenericListDefinition; a non-generic type returns false.
    /// </summary>
    public static bool IsGenericListOf(Type type)
    {
        if (type.IsGenericType && type.GetGenericTypeDefinition() == GenericListDefinition)
        {
            return true;
        }
        return false;
    }

    #region Collection Variables
    public static readonly Type PrimaryType;
    public static readonly Type GenericListDefinition;
    public static readonly Type SecondaryType;
    public static readonly Type TertiaryType;
    #endregion
}
