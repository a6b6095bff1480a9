/*
 * Each call goes straight to PlayerPrefs under the given key, so an int and a bool written under
 * the same key read back as each other.
 */
using UnityEngine;

/// <summary>
/// PlayerPrefs with defaults; a bool is stored as the int 1 or 0.
/// </summary>
public class ModulePrefs
{
    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }

    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static bool GetBool(string key, bool defaultValue)
    {
        // Only a stored 1 reads as true: an int 2 saved by SetInt under the key gives false, and a
        // missing key gives the default.
        return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
    }

    public static void SetBool(string key, bool value)
    {
        PlayerPrefs.SetInt(key, value ? 1 : 0);
    }
}
