using System.Collections.Generic;

/// <summary>
/// Extension methods on dictionaries (RoleViewModule lists RoleDataModule.dicRole with KToList).
/// </summary>
public static class DictionaryExtensions
{
    /// <summary>
    /// The entries of dictionary as a list, in the dictionary's order.
    /// </summary>
    public static List<KeyValuePair<TKey, TValue>> KToList<TKey, TValue>(this Dictionary<TKey, TValue> dictionary)
    {
        return new List<KeyValuePair<TKey, TValue>>(dictionary);
    }
}
