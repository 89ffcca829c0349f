using System;
using System.Linq;
using System.Text;
using System.Xml;
using System.Globalization;

namespace ObleRel.Server
{
    public static class StringExtension
    {
        private static int _roundLength = 1;
        #region bool functions
        /// <summary>
        /// Verifies if a string contains another string.
        /// </summary>
        /// <param name="source">a string</param>
        /// <param name="value">a value</param>
        /// <param name="ignoreCaseAndDiacritics">
        /// Ignore case and diacritics when comparison
        /// Example: e is equal to éèêàôÿ, if bool parameter is true
        /// </param>
        /// <returns>boolean</returns>
        public static bool Contains(this string source, string value, bool ignoreCaseAndDiacritics)
        {
            // An empty or null value is contained in anything, including an empty source; a
            // non-empty value is never found in an empty source.
            if (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (string.IsNullOrEmpty(source))
            {
                return false;
            }

            // True delegates to the four-argument overload with both flags set; false uses
            // ordinal, case-sensitive String.Contains.
            if (ignoreCaseAndDiacritics)
            {
                return source.Contains(value, true, true);
            }
            return source.Contains(value);
        }

        /// <summary>
        /// Verifies if a string contains another string.
        /// </summary>
        /// <param name="source">a string</param>
        /// <param name="value">a value</param>
        /// <param name="ignoreCase">
        /// Ignore case comparison
        /// Example: é is equal to É.
        /// </param>
        /// <param name="ignoreDiacritics">
        /// Ignore diacritics comparison
        /// Example: e is equal to éèêàôÿ, if bool parameter is true
        /// </param>
        /// <returns>boolean</returns>
        public static bool Contains(this string source, string value, bool ignoreCase, bool ignoreDiacritics)
        {
            if (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (string.IsNullOrEmpty(source))
            {
                return false;
            }


            // Accents are stripped only when diacritics are ignored, so "café" does not contain
            // "cafe" with ignoreDiacritics false.
            if (ignoreDiacritics)
            {
                source = source.ReplaceAccent();
                value = value.ReplaceAccent();
            }

            // IgnoreSymbols also skips punctuation and white space, e.g. "a-b" contains "ab" when
            // diacritics are ignored.
            if (ignoreCase && ignoreDiacritics)
            {
                return (CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols) != -1);
            }
            else if (ignoreCase)
            {
                return (CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreCase) != -1);
            }
            else if (ignoreDiacritics)
            {
                return (CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols) != -1);
            }
            else
            {
                return source.Contains(value);
            }
        }

        /// <summary>
        /// Two null or empty strings are equal; only one of them empty is never equal.
        /// </summary>
        public static bool Equals(this string source, string value, bool ignoreCase, bool ignoreDiacritics)
        {
            if (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(value))
            {
                return true;
            }

            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(value))
            {
                return false;
            }


            if (ignoreDiacritics)
            {
                source = source.ReplaceAccent();
                value = value.ReplaceAccent();
            }

            // Lengths are compared after accents are stripped, then a match is searched, e.g.
            // "Été" and "ete" with both flags give "Ete" and "ete", length 3 each, so true.
            if (ignoreCase || ignoreDiacritics)
            {
                return source.Length.Equals(value.Length) && source.Contains(value, ignoreCase, ignoreDiacritics);
            }
            else
            {
                return source.Equals(value);
            }

        }
        #endregion bool function

        #region string functions
        /// <summary>
        /// Replaces a value in a string
        /// </summary>
        /// <param name="source">a string</param>
        /// <param name="oldValue">the value to replace</param>
        /// <param name="newValue">the value to insert</param>
        /// <param name="ignoreCase">
        /// Ignore case comparison
        /// Example: é is equal to É.
        /// </param>
        /// <param name="ignoreDiacritics">
        /// Ignore diacritics comparison
        /// Example: e replace éèêàôÿ, if bool parameter is true
        /// </param>
        /// <returns>string</returns>
        public static string Replace(this string source, string oldValue, string newValue, bool ignoreCase, bool ignoreDiacritics)
        {
            // A null or empty source or oldValue returns source unchanged.
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(oldValue))
            {
                return source;
            }
            // Only the first match is replaced. The original is searched, the options skipping
            // accents and symbols, so the index and the length of the match both fit it.
            var options = CompareOptions.None;
            if (ignoreCase && ignoreDiacritics)
            {
                options = (CompareOptions.IgnoreCase | (CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols));
            }
            else if (ignoreCase)
            {
                options = CompareOptions.IgnoreCase;
            }
            else if (ignoreDiacritics)
            {
                options = (CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols);
            }
            int index = CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, oldValue, options);

            if ((index != -1))
            {
                // The match ends where the original, from index, first equals oldValue, taking in
                // any accent marks that follow. newValue is inserted in its place.
                var length = 0;
                while (index + length < source.Length && CultureInfo.InvariantCulture.CompareInfo.Compare(source, index, length, oldValue, 0, oldValue.Length, options) != 0)
                    length++;
                while (index + length < source.Length && CharUnicodeInfo.GetUnicodeCategory(source[index + length]) == UnicodeCategory.NonSpacingMark)
                    length++;
                return string.Format("{0}{1}{2}", source.Substring(0, index), newValue, source.Substring((index + length)));
            }
            else
            {
                return source;
            }
        }

        /// <summary>
        /// Remove accents.
        /// </summary>
        /// <param name="source">a string</param>
        /// <returns>string</returns>
        public static string ReplaceAccent(this string source)
        {
            // Null and empty strings are returned unchanged.
            if (!string.IsNullOrEmpty(source))
            {
                // FormD splits a letter such as é into e plus a combining mark. Dropping
                // NonSpacingMark characters removes the mark, e.g. "Café" becomes "Cafe". Letters
                // with no canonical decomposition are kept.
                source = source.Normalize(NormalizationForm.FormD);
                StringBuilder sb = new StringBuilder();

                foreach (char character in source)
                {
                    UnicodeCategory category = CharUnicodeInfo.GetUnicodeCategory(character);
                    if (category != UnicodeCategory.NonSpacingMark)
                        sb.Append(character);
                }
                // Recomposing to FormC rejoins any sequences left decomposed.
                source = sb.ToString().Normalize(NormalizationForm.FormC);
            }
            return source;
        }
        #endregion string functions

        #region double functions
        /// <summary>
        /// Cast Double -> String.
        /// with a exchange round length
        /// default: 1, order: by exchange any round length and after default round length
        /// </summary>
        /// <param name="value">a double value</param>
        /// <param name="round">a round length</param>
        /// <returns>string</returns>
        public static string ToString(this double value, int round = -1)
        {
            // Any negative round falls back to 1 digit. Math.Round uses banker's rounding, e.g.
            // 2.25 gives 2.2, and throws above 15 digits.
            if (round < 0)
            {
                round = _roundLength;
            }

            // The current culture sets the decimal separator.
            return Math.Round(value, round).ToString();
        }

        /// <summary>
        /// Cast string value to double value.
        /// with a exchange round length
        /// default: 1, order: by exchange any round length and after default round length
        /// </summary>
        /// <param name="value">a string value</param>
        /// <param name="round">a round length</param>
        /// <returns>double</returns>
        public static double ToDouble(this string value, int round = -1)
        {
            if (round < 0)
            {
                round = _roundLength;
            }

            return Math.Round(Convert.ToDouble(value), round);
        }

        /// <summary>
        /// Cast double value to double value.
        /// with a exchange round length
        /// default: 1, order: by exchange any round length and after default round length
        /// </summary>
        /// <param name="value">a double value</param>
        /// <param name="round">a round length</param>
        /// <returns>double</returns>
        public static double ToDouble(this double value, int round = -1)
        {
            if (round < 0)
            {
                round = _roundLength;
            }

            return Math.Round(value, round);
        }

        /// <summary>
        /// Cast object value to double value.
        /// with a exchange round length
        /// default: 1, order: by exchange any round length and after default round length
        /// </summary>
        /// <param name="value">a var value</param>
        /// <param name="round">a round length</param>
        /// <returns>double</returns>
        public static double ToDouble(this object value, int round = -1)
        {
            if (round < 0)
            {
                round = _roundLength;
            }

            // A null object converts to 0; values that are not convertible throw.
            return Math.Round(Convert.ToDouble(value), round);
        }
        #endregion double functions
        
        #region xml functions
        /// <summary>
        /// XmlNodeList Extension (return concatenated innerxml for all nodes)
        /// </summary>
        /// <param name="nodeList">a list of nodes</param>
        /// <returns>A concatenated InnerXml</returns>
        public static string InnerXml(this XmlNodeList nodeList)
        {
            var sb = new StringBuilder();
            foreach (XmlNode node in nodeList)
            {
                sb.Append(node.InnerXml);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Description: Removes all nodes from the collection
        /// </summary>
        /// <param name="nodeList">a list of nodes</param>
        public static void Remove(this XmlNodeList nodeList)
        {
            var nb = nodeList.Count;
            // Working from last to first keeps the indices valid if the list is live and shrinks
            // as nodes leave the document.
            for (var i = nb-1; i >= 0; i--)
            {
                nodeList[i].ParentNode.RemoveChild(nodeList[i]);
            }
        }

        #endregion functions
    }
}
