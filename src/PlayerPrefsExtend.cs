/*
 * Stores arrays and Vector3 values in PlayerPrefs as single strings. Numbers and bools are joined
 * with '|', and strings with a chosen separator that defaults to newline. Each array Set method
 * returns false for an empty array or a failed write. Each array Get method without defaults
 * splits the stored string back and returns an empty array when the key is absent. The overloads
 * that take a default size instead build an array of that size filled with the default value.
 * GetVector3 and SetVector3 are built on the float-array pair.
 */
using UnityEngine;
using System.Text;
using System;

public static class PlayerPrefsExtend
{
    #region ==========Vector3==========
    /// <summary>
    /// The vector is saved as "x|y|z" through SetFloatArray.
    /// </summary>
    public static bool SetVector3(string key, Vector3 vector)
    {
        return PlayerPrefsExtend.SetFloatArray(key, vector.x, vector.y, vector.z);
    }

    public static Vector3 GetVector3(string key)
    {
        float[] floatArray = PlayerPrefsExtend.GetFloatArray(key);
        // Fewer than three stored floats, including a missing key, returns Vector3.zero; any extra
        // entries are ignored.
        if (floatArray.Length < 3)
        {
            return Vector3.zero;
        }
        else
        {
            return new Vector3(floatArray[0], floatArray[1], floatArray[2]);
        }
    }
    #endregion

    #region ==========bool-Array==========
    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        // An empty array is never written, because splitting an empty string yields one element
        // rather than zero.
        if (boolArray.Length == 0)
        {
            return false;
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Every element except the last gets a trailing '|', and the last one is appended
            // after the loop, so {true, false} becomes "True|False".
            for (int i = 0; i < boolArray.Length - 1; i++)
            {
                stringBuilder.Append(boolArray[i]).Append("|");
            }
            stringBuilder.Append(boolArray[boolArray.Length - 1]);
            try
            {
                PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            // Each '|' piece goes to Convert.ToBoolean, which accepts "True" or "False" in any
            // case and throws on other text.
            string[] ss = str.Split('|');
            bool[] values = new bool[ss.Length];
            for (int i = 0; i < ss.Length; i++)
            {
                values[i] = Convert.ToBoolean(ss[i]);
            }
            return values;
        }
        else
        {
            return new bool[] { };
        }
    }

    public static bool[] GetBoolArray(string key, bool defaultValue, int defaultSize)
    {
        // A stored key is returned even if its length differs from defaultSize; the default array
        // is built only when the key is absent.
        if (PlayerPrefs.HasKey(key))
        {
            return GetBoolArray(key);
        }
        else
        {
            bool[] values = new bool[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                values[i] = defaultValue;
            }
            return values;
        }
    }
    #endregion

    #region ==========int-Array==========
    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
        {
            return false;
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < intArray.Length - 1; i++)
            {
                stringBuilder.Append(intArray[i]).Append("|");
            }
            // For example, {3, 0, 7} is stored as "3|0|7".
            stringBuilder.Append(intArray[intArray.Length - 1]);
            try
            {
                PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            // Each piece goes through Convert.ToInt32, which throws on text that is not an
            // integer.
            string[] ss = str.Split('|');
            int[] values = new int[ss.Length];
            for (int i = 0; i < ss.Length; i++)
            {
                values[i] = Convert.ToInt32(ss[i]);
            }
            return values;
        }
        else
        {
            return new int[] { };
        }
    }

    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        // An existing key is returned as stored. On a new install, GetIntArray("k", 0, 10) returns
        // ten zeros.
        if (PlayerPrefs.HasKey(key))
        {
            return GetIntArray(key);
        }
        else
        {
            int[] values = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                values[i] = defaultValue;
            }
            return values;
        }
    }
    #endregion

    #region ==========float-Array==========
    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }
        else
        {
            StringBuilder stringBuilder = new StringBuilder();
            for (int i = 0; i < floatArray.Length - 1; i++)
            {
                // Floats are appended in the current culture's format, and GetFloatArray reads
                // them back with Convert.ToSingle in the current culture.
                stringBuilder.Append(floatArray[i]).Append("|");
            }
            stringBuilder.Append(floatArray[floatArray.Length - 1]);
            try
            {
                PlayerPrefs.SetString(key, stringBuilder.ToString());
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            string[] ss = str.Split('|');
            float[] values = new float[ss.Length];
            for (int i = 0; i < ss.Length; i++)
            {
                values[i] = Convert.ToSingle(ss[i]);
            }
            return values;
        }
        else
        {
            return new float[] { };
        }
    }

    public static float[] GetFloatArray(string key, float defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return GetFloatArray(key);
        }
        else
        {
            float[] values = new float[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                values[i] = defaultValue;
            }
            return values;
        }
    }
    #endregion

    #region ==========string-Array==========
    public static bool SetStringArray(string key, char separator, params string[] stringArray)
    {
        if (stringArray.Length == 0)
        {
            return false;
        }
        else
        {
            try
            {
                // string.Join places the separator only between elements. An element that itself
                // contains the separator splits into extra entries when read back.
                PlayerPrefs.SetString(key, string.Join(separator.ToString(), stringArray));
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }
    }

    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // Uses newline as the separator, the same one the GetStringArray overloads without a
        // separator split on.
        if (!SetStringArray(key, '\n', stringArray))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            // A stored empty string, which comes from saving a single empty element, splits into
            // one empty entry rather than zero.
            return str.Split(separator);
        }
        else
        {
            return new string[] { };
        }
    }

    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            return str.Split('\n');
        }
        else
        {
            return new string[] { };
        }
    }

    /// <summary>
    /// Works like GetStringArray(key, separator), but returns defaultSize copies of defaultValue
    /// when the key is missing.
    /// </summary>
    public static string[] GetStringArray(string key, char separator, string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string str = PlayerPrefs.GetString(key);
            return str.Split(separator);
        }
        else
        {
            string[] values = new string[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                values[i] = defaultValue;
            }
            return values;
        }
    }

    public static string[] GetStringArray(string key, string defaultValue, int defaultSize)
    {
        // Delegates to the overload above with newline as the separator.
        return GetStringArray(key, '\n', defaultValue, defaultSize);
    }
    #endregion
}
