/*
 * Stores arrays and Vector3 values in PlayerPrefs as one delimited string per key and reads them
 * back. Bool, int and float arrays are joined with '|' and split on it again; string arrays use a
 * caller-chosen separator or a newline. Setters return false on an empty array or when SetString
 * throws, leaving any earlier value in place. Getters return an empty array for a missing key, or,
 * in the overloads with defaults, a new array of defaultSize copies of defaultValue; a stored
 * value that will not convert throws from the getter.
 */
using UnityEngine;
using System;
using System.Text;
using System.Globalization;

public static class PlayerPrefsExtend
{
    /// <summary>
    /// Saved as a three-element float array, so (1, 2.5, 0) becomes "1|2.5|0".
    /// </summary>
    public static bool SetVector3(string key, Vector3 vector)
    {
        return PlayerPrefsExtend.SetFloatArray(key, new float[] {
                        vector.x,
                        vector.y,
                        vector.z
                });
    }

    public static Vector3 GetVector3(string key)
    {
        float[] _tempFloatArray = PlayerPrefsExtend.GetFloatArray(key);
        // A missing key gives an empty array and so Vector3.zero; entries beyond the third are
        // ignored.
        if (_tempFloatArray.Length < 3)
        {
            return Vector3.zero;
        }
        else
        {
            return new Vector3(_tempFloatArray[0],
                    _tempFloatArray[1], _tempFloatArray[2]);
        }
    }

    /// <summary>
    /// Set the specified bool array to the playerprefs.
    /// </summary>
    public static bool SetBoolArray(string key, params bool[] boolArray)
    {
        // An empty array writes nothing and returns false, so any earlier value under the key
        // stays.
        if (boolArray.Length == 0)
        {
            return false;
        }
        StringBuilder _tempStringBuilder = new StringBuilder();
        // Save all bool data into a string
        for (int i = 0; i < boolArray.Length - 1; i++)
        {
            // Append writes bool.ToString, so {true, false} becomes "True|False"; the last element
            // is added after the loop so no separator trails it.
            _tempStringBuilder.Append(boolArray[i]).Append("|");
        }
        _tempStringBuilder.Append(boolArray[boolArray.Length - 1]);

        // Any exception from SetString turns into a false return rather than propagating.
        try
        {
            PlayerPrefs.SetString(key, _tempStringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Gets the bool array from playerprefs.
    /// Returns an empty bool array if there is no result to return.
    /// </summary>
    public static bool[] GetBoolArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] _tempStringArray =
                           PlayerPrefs.GetString(key).Split('|');
            bool[] _tempBoolArray = new bool[_tempStringArray.Length];
            for (int i = 0; i < _tempStringArray.Length; i++)
            {
                // Convert.ToBoolean accepts "True" or "False" in any case; other text throws
                // FormatException, which is not caught here.
                _tempBoolArray[i] = Convert.ToBoolean(_tempStringArray[i]);
            }
            return _tempBoolArray;
        }
        else
        {
            return new bool[0];
        }
    }

    /// <summary>
    /// Gets the bool array from playerprefs. Returns the default bool array if there is no result to return.
    /// </summary>
    public static bool[] GetBoolArray(string key,
                                        bool defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // The defaults apply only to a missing key; a stored array shorter or longer than
            // defaultSize is returned as stored.
            return PlayerPrefsExtend.GetBoolArray(key);
        }
        else
        {
            // A negative defaultSize makes this array creation throw; zero gives an empty array.
            bool[] _tempBoolArray = new bool[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                _tempBoolArray[i] = defaultValue;
            }
            return _tempBoolArray;
        }
    }
    /// <summary>
    /// Sets the int array.
    /// </summary>
    public static bool SetIntArray(string key, params int[] intArray)
    {
        if (intArray.Length == 0)
        {
            return false;
        }

        StringBuilder _tempStringBuilder = new StringBuilder();

        for (int i = 0; i < intArray.Length - 1; i++)
        {
            // For example {3, 10, 7} is saved as "3|10|7".
            _tempStringBuilder.Append(intArray[i]).Append("|");
        }

        _tempStringBuilder.Append(intArray[intArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, _tempStringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gets the int array.
    /// </summary>
    public static int[] GetIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] _tempStringArray =
                        PlayerPrefs.GetString(key).Split('|');

            int[] _tempIntArray = new int[_tempStringArray.Length];

            for (int i = 0; i < _tempIntArray.Length; i++)
            {
                // If the key holds an empty string, Split yields one empty element and this
                // conversion throws FormatException.
                _tempIntArray[i] = Convert.ToInt32(_tempStringArray[i]);
            }
            return _tempIntArray;
        }
        else
        {
            return new int[0];
        }
    }

    /// <summary>
    /// Gets the int array.
    /// </summary>
    public static int[] GetIntArray(string key, int defaultValue,
                                                        int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return PlayerPrefsExtend.GetIntArray(key);
        }
        else
        {
            int[] _tempIntArray = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                _tempIntArray[i] = defaultValue;
            }
            return _tempIntArray;
        }
    }

    /// <summary>
    /// Sets the float array.
    /// </summary>
    public static bool SetFloatArray(string key, params float[] floatArray)
    {
        if (floatArray.Length == 0)
        {
            return false;
        }

        StringBuilder _tempStringBuilder = new StringBuilder();

        for (int i = 0; i < floatArray.Length - 1; i++)
        {
            // Invariant culture keeps '.' as the decimal mark, so 1.5 is written as "1.5" even on
            // a device whose locale uses a comma, and GetFloatArray reads it back the same way.
            _tempStringBuilder.Append(floatArray[i].ToString(CultureInfo.InvariantCulture)).Append("|");
        }

        _tempStringBuilder.Append(floatArray[floatArray.Length - 1].ToString(CultureInfo.InvariantCulture));

        try
        {
            PlayerPrefs.SetString(key, _tempStringBuilder.ToString());
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gets the float array.
    /// </summary>
    public static float[] GetFloatArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            string[] _tempStringArray =
                        PlayerPrefs.GetString(key).Split('|');

            float[] _tempFloatArray = new float[_tempStringArray.Length];

            for (int i = 0; i < _tempFloatArray.Length; i++)
            {
                // Parsed with the same invariant culture used when saving.
                _tempFloatArray[i] = Convert.ToSingle(_tempStringArray[i], CultureInfo.InvariantCulture);
            }
            return _tempFloatArray;
        }
        else
        {
            return new float[0];
        }
    }

    /// <summary>
    /// Gets the float array.
    /// </summary>
    public static float[] GetFloatArray(string key, float defaultValue,
                                                        int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // As with the other default overloads, a stored array of any length is returned
            // unchanged.
            return PlayerPrefsExtend.GetFloatArray(key);
        }
        else
        {
            float[] _tempFloatArray = new float[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                _tempFloatArray[i] = defaultValue;
            }
            return _tempFloatArray;
        }
    }


    /// <summary>
    /// Sets the string array.
    /// </summary>
    public static bool SetStringArray(string key, char separator,
                                                params string[] stringArray)
    {
        // An empty array stores nothing and returns false, the same rule as the numeric setters.
        if (stringArray.Length == 0)
        {
            return false;
        }
        try
        {
            // An element that itself contains the separator splits into extra elements on read;
            // for example {"a|b", "c"} joined with '|' reads back as three strings.
            PlayerPrefs.SetString(key,
                String.Join(separator.ToString(), stringArray));
        }
        catch (Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Sets the string array.
    /// </summary>
    public static bool SetStringArray(string key, params string[] stringArray)
    {
        // Uses newline as the separator, matching the GetStringArray overloads that take none.
        if (!PlayerPrefsExtend.SetStringArray(key, '\n', stringArray))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Gets the string array.
    /// </summary>
    /// <returns></returns>
    public static string[] GetStringArray(string key, char separator)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Returns the raw Split result, so a stored empty string reads back as one empty
            // element, not an empty array.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else
        {
            return new string[0];
        }
    }


    /// <summary>
    /// Gets the string array.
    /// </summary>
    /// <returns></returns>
    public static string[] GetStringArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Newline separator, matching SetStringArray without a separator argument.
            return PlayerPrefs.GetString(key).Split('\n');
        }
        else
        {
            return new string[0];
        }
    }

    /// <summary>
    /// Gets the string array. Returns the default string array
    /// if there is no result to return.
    /// </summary>
    public static string[] GetStringArray(string key, char separator,
                                  string defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // Defaults are used only when the key is absent.
            return PlayerPrefs.GetString(key).Split(separator);
        }
        else
        {
            string[] _s_tempStringArray = new string[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                _s_tempStringArray[i] = defaultValue;
            }
            return _s_tempStringArray;
        }

    }

    /// <summary>
    /// Gets the string array. Returns the default string array
    /// if there is no result to return.
    /// </summary>
    public static string[] GetStringArray(string key,
                                string defaultValue, int defaultSize)
    {
        // Forwards with the newline separator, so it reads what the separator-less SetStringArray
        // wrote.
        return PlayerPrefsExtend.GetStringArray(key, '\n',
                                    defaultValue, defaultSize);
    }
}
