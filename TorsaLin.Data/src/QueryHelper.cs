/*
 * Turns a user search string with leading and/or trailing "*" or "%" wildcards into a bare value
 * and a match condition. "*abc%" becomes "abc" with Contains, "*abc" becomes EndsWith and "abc*"
 * becomes StartsWith, and a string with no edge wildcard keeps the given default. A null or empty
 * input returns null with the default condition.
 */
using System;

namespace TorsaLin.Data
{
    public static class QueryHelper
    {
        public static string ParseStringCondition(string value, out QueryStringCondition condition, QueryStringCondition defaultCondition)
        {
            condition = defaultCondition;
            if (value == null || value.Length == 0)
                return null;

            if ((value.StartsWith("*") || value.StartsWith("%")) && (value.EndsWith("*") || value.EndsWith("%")))
            {
                // Trim removes every leading and trailing wildcard, so a lone "*" returns "" with
                // Contains rather than null.
                value = value.Trim('%', '*');
                condition = QueryStringCondition.Contains;
            }
            else if (value.StartsWith("*") || value.StartsWith("%"))
            {
                value = value.Trim('%', '*');
                condition = QueryStringCondition.EndsWith;
            }
            else if (value.EndsWith("*") || value.EndsWith("%"))
            {
                value = value.Trim('%', '*');
                condition = QueryStringCondition.StartsWith;
            }

            return value;
        }

    }
}
