using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace ObleRel.Client
{
    public static class StringExtension
    {
        /// <summary>
        /// Checks if source string contains a certain value, with diacritics testing parameter
        /// </summary>
        /// <param name="source">Origin string</param>
        /// <param name="value">Value that must to be tested to find in the source string</param>
        /// <param name="ignoreCaseAndDiacritics">Set to true if ignoring diacritics; otherwise set to false.</param>
        /// <returns></returns>
        public static bool Contains(this String source, String value, bool ignoreCaseAndDiacritics)
        {
            if (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(value)) return true;
            if (string.IsNullOrEmpty(value)) return true;
            if (string.IsNullOrEmpty(source)) return false;
            if (ignoreCaseAndDiacritics) return Contains(source, value, true, true);
            return source.Contains(value);
        }

        /// <summary>
        /// Checks if source string contains a certain value, with both case and diacritics testing parameters
        /// </summary>
        /// <param name="source">Origin string</param>
        /// <param name="value">Value that must to be tested to find in the source string</param>
        /// <param name="ignoreCase">Set to true if ignoring cases in the test; otherwise set to false.</param>
        /// <param name="ignoreDiacritics">Set to true if ignoring diacritics in the test; otherwise set to false.</param>
        /// <returns></returns>
        public static bool Contains(this String source, String value, bool ignoreCase, bool ignoreDiacritics)
        {
            if (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(value)) return true;
            if (string.IsNullOrEmpty(value)) return true;
            if (string.IsNullOrEmpty(source)) return false;
            if (ignoreDiacritics)
            {
                source = ReplaceAccent(source);
                value = ReplaceAccent(value);
            }
            // IgnoreSymbols also skips punctuation and whitespace, so "a-b" contains "ab" when
            // diacritics are ignored.
            if (ignoreCase && ignoreDiacritics) return (CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols) != -1);
            if (ignoreCase) return (CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreCase) != -1);
            // The plain case falls back to an ordinal comparison.
            return ignoreDiacritics ? (CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, value, CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols) != -1) : source.Contains(value);
        }

        /// <summary>
        /// Checks if source string contains a certain value, with both case and diacritics testing parameters
        /// </summary>
        /// <param name="source">Origin string</param>
        /// <param name="value">Value that must to be tested to find in the source string</param>
        /// <param name="ignoreCase">Set to true if ignoring cases in the test; otherwise set to false.</param>
        /// <param name="ignoreDiacritics">Set to true if ignoring diacritics in the test; otherwise set to false.</param>
        /// <returns></returns>
        public static bool Equals(this String source, String value, bool ignoreCase, bool ignoreDiacritics)
        {
            if (string.IsNullOrEmpty(source) && string.IsNullOrEmpty(value)) return true;
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(value)) return false;

            if (ignoreDiacritics)
            {
                source = ReplaceAccent(source);
                value = ReplaceAccent(value);
            }

            if (ignoreCase || ignoreDiacritics)
                return ((source.Length.Equals(value.Length)) && (Contains(source, value, ignoreCase, ignoreDiacritics)));
            return source.Equals(value);
        }

        /// <summary>
        /// Returns a new string in which all occurrences of specified value in the current instance are replaced with another specifed value, with both case and diacritics testing parameters.
        /// </summary>
        /// <param name="source">Origin string</param>
        /// <param name="oldValue">A string to be replaced.</param>
        /// <param name="newValue">A string to replace oldValue.</param>
        /// <param name="ignoreCase">Set to true if ignoring cases in the test; otherwise set to false.</param>
        /// <param name="ignoreDiacritics">Set to true if ignoring diacritics in the test; otherwise set to false.</param>
        /// <returns></returns>
        public static String Replace(this String source, String oldValue, String newValue, bool ignoreCase, bool ignoreDiacritics)
        {
            if (string.IsNullOrEmpty(source) || string.IsNullOrEmpty(oldValue)) return source;
            var options = CompareOptions.None;
            // The original is searched, the options skipping accents and symbols, so the index and
            // the length of the match found in it both fit it.
            if (ignoreCase && ignoreDiacritics)
                options = CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols;
            else if (ignoreCase)
                options = CompareOptions.IgnoreCase;
            else if (ignoreDiacritics)
                options = CompareOptions.IgnoreNonSpace | CompareOptions.IgnoreSymbols;
            int index = CultureInfo.InvariantCulture.CompareInfo.IndexOf(source, oldValue, options);
            int length = 0;
            while (index != -1 && index + length < source.Length && CultureInfo.InvariantCulture.CompareInfo.Compare(source, index, length, oldValue, 0, oldValue.Length, options) != 0)
                length++;
            while (index != -1 && index + length < source.Length && CharUnicodeInfo.GetUnicodeCategory(source[index + length]) == UnicodeCategory.NonSpacingMark)
                length++;
            return index != -1 ? string.Format("{0}{1}{2}", source.Substring(0, index), newValue, source.Substring(index + length)) : source;
        }

        /// <summary>
        /// This method remove the diacritics (the accents) from a string.
        /// </summary>
        /// <param name="source">String</param>
        /// <returns></returns>
        public static String ReplaceAccent(this string source)
        {
            if (!string.IsNullOrEmpty(source))
            {

                source = source.Normalize(NormalizationForm.FormD);
                var s = new StringBuilder();
                foreach (char c in source)
                {
                    var uc = CharUnicodeInfo.GetUnicodeCategory(c);
                    if (uc != UnicodeCategory.NonSpacingMark)
                    {
                        s.Append(c);
                    }
                }
                source = s.ToString().Normalize(NormalizationForm.FormC);
            }

            return source;
        }

        #region Conversion double

        /// <summary>
        /// Default number of decimals used when round is negative.
        /// </summary>
        private static int _roundLength = 1;


        /// <summary>
        /// Permet de convertir un double en string
        /// </summary>
        /// <param name="value">Valeur à convertir</param>
        /// <param name="round">Position pour l'arrondi</param>
        /// <returns>Valeur arrondie si setter à True</returns>
        public static String ToString(this double value, int round = -1)
        {
            if (round < 0)
                round = _roundLength;

            return Math.Round(value, round).ToString();
        }



        /// <summary>
        /// Permet de convertir une string en double 
        /// </summary>
        /// <param name="value">string à convertir</param>
        /// <param name="round">Position pour l'arrondi</param>
        /// <returns> Valeur arrondie si setter à True</returns>
        public static double ToDouble(this string value, int round = -1)
        {
            if (round < 0)
                round = _roundLength;

            return Math.Round(Convert.ToDouble(value), round);
        }

        /// <summary>
        /// Permet de convertir un double en double
        /// </summary>
        /// /// <param name="value">string à convertir</param>
        /// <param name="round">Position pour l'arrondi</param>
        /// <returns> Valeur arrondie si setter à True</returns>
        public static double ToDouble(this double value, int round = -1)
        {
            if (round < 0)
                round = _roundLength;

            return Math.Round(value, round);
        }

        /// <summary>
        /// Permet de convertir un object en double
        /// </summary>
        /// /// <param name="value">string à convertir</param>
        /// <param name="round">Position pour l'arrondi</param>
        /// <returns> Valeur arrondie si setter à True</returns>
        public static double ToDouble(this object value, int round = -1)
        {
            if (round < 0)
                round = _roundLength;

            return Math.Round(Convert.ToDouble(value), round);
        }
        #endregion

        /// <summary>
        /// Return The innerXml of XmlNodeList
        /// </summary>
        /// <param name="nodeList"></param>
        /// <returns></returns>
        public static String InnerXml(this XmlNodeList nodeList)
        {
            StringBuilder sb = new StringBuilder();
            foreach (XmlNode node in nodeList)
            {
                sb.Append(node.InnerXml);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Remove a nodeList in an xmlFile
        /// </summary>
        /// <param name="nodeList"></param>
        public static void Remove(this XmlNodeList nodeList)
        {
            var nb = nodeList.Count;
            for (int i = nb - 1; i >= 0; i--)
            {
                nodeList[i].ParentNode.RemoveChild(nodeList[i]);
            }
        }
    }
}
