/*
 * Stores arrays and Vector3 values in PlayerPrefs as single strings. Bool, int and float items are
 * written with '|' between them and parsed back one by one on read. String arrays are joined with
 * a chosen separator, newline by default. Setters store nothing and return false for an empty
 * array or when the write throws. Getters return an empty array for a missing key, and the default
 * overloads return a filled array instead.
 */
using UnityEngine;
using System;
using System.Text;
using System.Globalization;

/// <summary>
/// PlayerPrefs 数组与向量存取.
/// </summary>
public static class PlayerPrefsX
{
    /// <summary>
    /// Separator for bool, int and float arrays. Vector3 uses it too, through the float array.
    /// </summary>
    private const char ItemSeparator = '|';
    private const char LineSeparator = '\n';

    public static bool SetVector3(string key, Vector3 vector)
    {
        // Stored as a three-item float array, e.g. (1, 2.5, 3) becomes "1|2.5|3".
        return SetFloatArray(key, new float[] { vector.x, vector.y, vector.z });
    }

    public static Vector3 GetVector3(string key)
    {
        float[] values = GetFloatArray(key);
        // A missing key gives an empty array, so the result is Vector3.zero. When more than three
        // values are stored, only the first three are used.
        if (values.Length < 3)
        {
            return Vector3.zero;
        }
        return new Vector3(values[0], values[1], values[2]);
    }

    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        if (boolArray.Length == 0)
        {
            return false;
        }
        StringBuilder builder = new StringBuilder();
        // The loop stops one short so the last item is appended without a trailing separator, e.g.
        // {true, false} gives "True|False".
        for (int index = 0; index < boolArray.Length - 1; index++)
        {
            builder.Append(boolArray[index]).Append(ItemSeparator);
        }
        builder.Append(boolArray[boolArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, builder.ToString());
        }
        catch (Exception)
        {
            // Any exception from the write becomes a false return, and nothing is rethrown.
            return false;
        }
        return true;
    }

    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] parts = PlayerPrefs.GetString(key).Split(new char[] { ItemSeparator });
            bool[] result = new bool[parts.Length];
            for (int index = 0; index < parts.Length; index++)
            {
                // Convert.ToBoolean accepts the "True" and "False" text that StringBuilder wrote.
                result[index] = Convert.ToBoolean(parts[index]);
            }
            return result;
        }
        return new bool[0];
    }

    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // When the key exists, the default value and size are ignored and the stored length is
            // returned.
            return GetBoolArray(key);
        }
        // For a missing key, builds defaultSize items all set to defaultValue; a defaultSize of 0
        // gives an empty array.
        bool[] result = new bool[defaultSize];
        for (int index = 0; index < defaultSize; index++)
        {
            result[index] = defaultValue;
        }
        return result;
    }

    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
        {
            return false;
        }
        StringBuilder builder = new StringBuilder();
        for (int index = 0; index < intArray.Length - 1; index++)
        {
            // Example: {1, 2, 3} is stored as "1|2|3".
            builder.Append(intArray[index]).Append(ItemSeparator);
        }
        builder.Append(intArray[intArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, builder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] parts = PlayerPrefs.GetString(key).Split(new char[] { ItemSeparator });
            int[] result = new int[parts.Length];
            for (int index = 0; index < parts.Length; index++)
            {
                // Each part must parse as an int; Convert throws on text that does not.
                result[index] = Convert.ToInt32(parts[index]);
            }
            return result;
        }
        return new int[0];
    }

    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        int[] result = new int[defaultSize];
        for (int index = 0; index < defaultSize; index++)
        {
            result[index] = defaultValue;
        }
        return result;
    }

    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }
        StringBuilder builder = new StringBuilder();
        for (int index = 0; index < floatArray.Length - 1; index++)
        {
            builder.Append(floatArray[index]).Append(ItemSeparator);
        }
        builder.Append(floatArray[floatArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, builder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] parts = PlayerPrefs.GetString(key).Split(new char[] { ItemSeparator });
            float[] result = new float[parts.Length];
            for (int index = 0; index < parts.Length; index++)
            {
                // Floats are written by StringBuilder in the current culture's number format; text
                // that reads in the invariant format (written under another culture) is taken as such.
                float parsed;
                result[index] = float.TryParse(parts[index], NumberStyles.Float, CultureInfo.InvariantCulture, out parsed)
                    ? parsed
                    : Convert.ToSingle(parts[index]);
            }
            return result;
        }
        return new float[0];
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        float[] result = new float[defaultSize];
        for (int index = 0; index < defaultSize; index++)
        {
            result[index] = defaultValue;
        }
        return result;
    }

    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        if (stringArray.Length == 0)
        {
            return false;
        }
        try
        {
            // An element that contains the separator comes back split into extra elements. With
            // ',' as separator, {"a", "b,c"} reads back as {"a", "b", "c"}.
            PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // Same rules as above, with newline as the separator.
        if (!SetStringArray(key, LineSeparator, stringArray))
        {
            return false;
        }
        return true;
    }

    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // The separator must match the one used when storing, or the elements will not split
            // as written.
            return PlayerPrefs.GetString(key).Split(new char[] { separator });
        }
        return new string[0];
    }

    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefs.GetString(key).Split(new char[] { LineSeparator });
        }
        return new string[0];
    }

    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // A stored value always wins over the defaults, whatever its length.
            return PlayerPrefs.GetString(key).Split(new char[] { separator });
        }
        string[] result = new string[defaultSize];
        for (int index = 0; index < defaultSize; index++)
        {
            result[index] = defaultValue;
        }
        return result;
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        return GetStringArray(key, LineSeparator, defaultValue, defaultSize);
    }
}
