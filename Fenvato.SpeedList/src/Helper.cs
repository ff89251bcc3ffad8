/*
 * Keeps named script variables in a Hashtable whose values are strings of the form "type,value",
 * where the type comes from FindType as "number" or "string". AddVar and UpdateVarValue write
 * entries and add the type prefix when a value has no comma. ExtractVarValue reads the part after
 * the first comma and expands '@'-separated parts by resolving each one as a variable name in
 * turn. ExtractType and ExtractVarName split such comma strings, and CanBeCompared and Compare
 * check and then evaluate a condition on two values once their types are known.
 */
using System;
using System.Collections;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace Fenvato.SpeedList
{
    static class Helper
    {

        /// <summary>
        /// Returns "number" only when the second comma field is exactly "number" and a third field
        /// follows. With just one comma it returns the text before that comma. Null, empty text or
        /// any other type gives "string". For example "a,number,5" gives "number", "number,5" gives
        /// "number" and "a,text,5" gives "string".
        /// </summary>
        public static string ExtractType(string testString)
        {
            string ret = "string";
            if (!string.IsNullOrEmpty(testString))
            {
                int endOfType = testString.IndexOf(",");
                string tempStr = testString.Substring(endOfType + 1);
                int endOfType2 = tempStr.IndexOf(",");
                if (-1 == endOfType2)
                {
                    // With no comma at all, endOfType is -1 and the type is empty, so it falls
                    // back to "string" below.
                    ret = testString.Substring(0, Math.Max(endOfType, 0));
                }
                else
                {
                    string type2 = tempStr.Substring(0, endOfType2);
                    if (!string.IsNullOrEmpty(type2))
                    {
                        switch (type2)
                        {
                            case "number":
                                ret = "number";
                                break;
                        }
                    }
                }
            }

            if (string.IsNullOrEmpty(ret))
            {
                ret = "string";
            }
            return ret;
        }

        /// <summary>
        /// Any text that parses as a double under the current culture counts as "number", so "12.5"
        /// and "-3" do; everything else, including null and empty, is "string".
        /// </summary>
        public static string FindType(string testString)
        {
            string ret = "string";
            double dValue = -1.0;
            int iValue = 0;
            if (double.TryParse(testString, out dValue))
            {
                ret = "number";
            }
            else if (int.TryParse(testString, out iValue))
            {
                ret = "number";
            }
            return ret;
        }

        public static string ExtractVarValue(string varName, ref Hashtable namedVars)
        {
            string ret = string.Empty;
            try
            {
                string temp = (string)namedVars[varName];
                int valueSeparatorIndex = temp.IndexOf(",");
                if (-1 == valueSeparatorIndex)
                {
                    ret = temp;
                    string type = FindType(temp);
                    // A record stored without a comma is rewritten as its detected type followed
                    // by its value, which is returned as well.
                    namedVars[varName] = type + "," + temp;
                }
                else
                {
                    ret = temp.Substring(valueSeparatorIndex + 1);
                    string sTempRet = string.Empty;                    

                    int atIndex = ret.IndexOf("@");
                    if (atIndex > -1)
                    {
                        // While its parts are resolved the variable reads as null, so a part that
                        // refers back to it falls back to its own name through the catch.
                        namedVars[varName] = null;
                        string[] parts = ret.Split(new char[] { '@' });
                        if (parts != null)
                        {
                            for (int partsIndex = 0; partsIndex < parts.Length; partsIndex++)
                            {
                                string retVal = ExtractVarValue(parts[partsIndex], ref namedVars);
                                // An empty result, from an empty part between two '@' signs or a
                                // variable whose value is empty, keeps the part's own text
                                // instead.
                                if (!string.IsNullOrEmpty(retVal))
                                {
                                    sTempRet += retVal;
                                }
                                else
                                {
                                    sTempRet += parts[partsIndex];
                                }
                            }
                        }
                        ret = sTempRet;
                        // The expanded text is only returned; the table gets back the entry
                        // exactly as it was read.
                        namedVars[varName] = temp;
                    }
                    
                }
            }
            catch
            {
                ret = varName;
            }

            return ret;
        }
        /// <summary>
        /// Returns the text before the first comma, or the whole string when there is none, so
        /// "count,number,3" gives "count".
        /// </summary>
        public static string ExtractVarName(string testString)
        {
            string ret = string.Empty;
            int separatorIndex = testString.IndexOf(',');
            if (-1 == separatorIndex)
            {
                ret = testString;
            }
            else
            {
                ret = testString.Substring(0, separatorIndex);
            }

            return ret;
        }

        /// <summary>
        /// Adds only a name that is not yet present and returns whether it did; an existing entry
        /// is left as it is and gives false. A value without a comma is stored with its detected
        /// type, so "5" becomes "number,5". A value with a comma is stored as given, and its first
        /// field is read as the type.
        /// </summary>
        public static bool AddVar(string varName, string newValue, ref Hashtable namedVars)
        {
            bool ret = false;
            if (!namedVars.ContainsKey(varName))
            {
                if (-1 == newValue.IndexOf(','))
                {
                    string type = FindType(newValue);
                    namedVars.Add(varName, type + "," + newValue);
                }
                else
                {
                    namedVars.Add(varName, newValue);
                }
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Replaces only the value and keeps the stored type, so updating "number,5" with "abc"
        /// gives "number,abc" without re-typing. An entry stored without a comma gets the type
        /// detected from its old value, an unknown name goes through AddVar, and any exception is
        /// swallowed.
        /// </summary>
        public static void UpdateVarValue(string varName, string newValue, ref Hashtable namedVars)
        {
            try
            {
                if (namedVars.ContainsKey(varName))
                {
                    string temp = (string)namedVars[varName];
                    int valueSeparatorIndex = temp.IndexOf(",");
                    if (-1 == valueSeparatorIndex)
                    {
                        string type = FindType(temp);
                        namedVars[varName] = type + "," + newValue;
                    }
                    else
                    {
                        namedVars[varName] = temp.Substring(0, valueSeparatorIndex) + "," + newValue;
                    }


                }
                else
                {
                    AddVar(varName, newValue, ref namedVars);
                }
            }
            catch { }
        }

        /// <summary>
        /// Takes two type names: they must be equal, "string" allows only "=" and "!=", and any
        /// other shared type allows every operation. So ("number","number","&gt;") is true,
        /// ("string","string","&lt;") false and ("string","number","=") false.
        /// </summary>
        public static bool CanBeCompared(string testString1, string testString2, string operation)
        {
            bool ret = false;
            if (testString1 == testString2)
            {
                switch (testString1)
                {
                    case "string":
                        switch (operation)
                        {
                            case "=":
                            case "!=":
                                ret = true;
                                break;
                        }
                        break;

                    default:
                        ret = true;
                        break;
                }
            }
            return ret;
        }

        /// <summary>
        /// "=" and "!=" compare the text ordinally, so "1.0" = "1" is false. "&gt;" and "&lt;"
        /// parse both sides with double.Parse, which throws on non-numeric text. An unrecognised
        /// operation returns false.
        /// </summary>
        public static bool Compare(string testString1, string testString2, string operation)
        {
            bool ret = false;
            double d1=0;
            double d2=0;
            switch (operation)
            {
                case "=":
                    if (testString1 == testString2)
                    {
                        ret = true;
                    }
                    break;
                case "!=":
                    if (testString1 != testString2)
                    {
                        ret = true;
                    }
                    break;
                case ">":
                    d1 = double.Parse(testString1);
                    d2 = double.Parse(testString2);
                    if (d1 > d2)
                    {
                        ret = true;
                    }
                    break;
                case "<":
                    d1 = double.Parse(testString1);
                    d2 = double.Parse(testString2);
                    if (d1 < d2)
                    {
                        return true;
                    }
                    break;
            }
            return ret;
        }

    }
}
