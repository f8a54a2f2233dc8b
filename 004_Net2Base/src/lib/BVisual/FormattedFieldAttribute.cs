/*
 * Marks a property as bound to a database column and converts raw column values into the
 * property's type, adding formatting and sentinel rules on top of ColumnAttribute. The constructor
 * sets default date and number formats and records whether the current culture's decimal separator
 * equals one table string, and ConvertValue reads those settings. Missing int, float, double and
 * date values become their type's MinValue. When the target is a string, those same MinValue
 * sentinels turn back into null, so the two directions agree. Other branches turn text into
 * numbers, dates and bools, an int bit mask into FontStyle, and everything else goes through
 * Convert.ChangeType.
 */
using System;
using App.Strings;
using CertificateTools;

namespace AcuClient
{
    public class FormattedFieldAttribute : ColumnAttribute
    {
        /// <summary>
        /// The format used to translate the DateTime to a string.
        /// </summary>
        public string DateTimeToStrFormat 
        {
            get; set; 
        }

        /// <summary>
        /// The format used to translate the Double and Float to a string.
        /// </summary>

        public string DoubleFormat 
        {
            get; set; 
        }

        /// <summary>
        /// Used to set enum values (lst).
        /// </summary>
        public string[] EnumValues
        {
            get; set;
        }

        /// <summary>
        /// Used to set the Min Value for the data type.
        /// </summary>
        public object MinValue
        {
            get; set;
        }

        /// <summary>
        ///  Used to set the Max Value for the data type.
        /// </summary>
        public object MaxValue
        {
            get; set;
        }

        /// <summary>
        /// Used to set the Regular Expression for the data type.
        /// </summary>
        public string RegExpression
        {
            get; set;
        }

        /// <summary>
        /// Used to set the Regular Expression for the data type (Ignore Case).
        /// </summary>
        public string RegExpressionIgnoreCase  
        {
            get; set;
        }

        /// <summary>
        /// Indicates whether we are using a dot or a comma as the decimal seperator.
        /// </summary>
        public bool UseCommaAsDecimalSeperator
        {
            get; set;
        }

        /// <summary>
        /// Backing field for HasEnumValues; the constructor does not set it, so it starts false.
        /// </summary>
        private bool hasEnumValues;
        /// <summary>
        ///  Used to indicate whether the number has any enumerations.
        /// </summary>
        public bool HasEnumValues
        {
            get { return hasEnumValues; }
            set { hasEnumValues = value; }
        }

        public FormattedFieldAttribute(string cName) : base(cName)
        {
            this.DateTimeToStrFormat = StringTable.GetString174();
            this.DoubleFormat = StringTable.lc();
            this.MinValue = null;
            this.MaxValue = null;
            this.RegExpression = null;
            this.RegExpressionIgnoreCase = null;
            // Read once from the constructing thread's culture, so a later culture change does not
            // update the flag that the double and float parsing below depends on.
            this.UseCommaAsDecimalSeperator = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator == StringTable.GetString173() ? true : false;
        }


        /// <summary>
        /// Each branch returns as soon as it matches, so the order of the checks decides which rule
        /// wins; e.g. a null for an int property stops at the first block and yields int.MinValue.
        /// </summary>
        protected override object ConvertValue(object psDbObj, Type propType)
        {

                // Null and DBNull for int, float, double and DateTime become MinValue sentinels
                // because these value types cannot hold null; the string branch below maps the
                // same sentinels back to null.
                if (propType == typeof(int))
                {
                    if (psDbObj == null || psDbObj == DBNull.Value)
                    {
                        return int.MinValue;
                    }
                }
                if (propType == typeof(float))
                {
                    if (psDbObj == null || psDbObj == DBNull.Value)
                    {
                        return float.MinValue;
                    }
                }
                if (propType == typeof(double))
                {
                    if (psDbObj == null || psDbObj == DBNull.Value)
                    {
                        return double.MinValue;
                    }
                }
                if (propType == typeof(DateTime))
                {
                    if (psDbObj == null || psDbObj == DBNull.Value)
                    {
                        return DateTime.MinValue;
                    }
                }
                // Only a plain null becomes false here; DBNull for a bool target goes on to the
                // general null check below and returns null.
                if (psDbObj == null && propType == typeof(bool))
                {
                    return false;
                }

                // Reached by every value the sentinel checks did not answer, including null or
                // DBNull for other target types.
                this.a(psDbObj, propType);
                
                // Past this check psDbObj is neither null nor DBNull, so the GetType calls below
                // always have an object.
                if (psDbObj == null || psDbObj == DBNull.Value) 
                { 
                    return null; 
                }

                // For a string target the value's own type picks the format, and a MinValue
                // sentinel yields null instead of text; e.g. int.MinValue gives null while 42
                // gives "42". Source types not listed here fall through to the later steps.
                if (propType == typeof(string))
                {
                    if (psDbObj.GetType() == typeof(DateTime))
                    {
                        if ((DateTime)psDbObj == DateTime.MinValue)
                        {
                            return null;
                        }
                        return ((DateTime)psDbObj).ToString(this.DateTimeToStrFormat);
                    }
                    if (psDbObj.GetType() == typeof(bool))
                    {
                        if (!(bool)psDbObj)
                        {
                            return StringTable.GetString149();
                        }
                        return StringTable.GetString201();
                    }
                    if (psDbObj.GetType() == typeof(int))
                    {
                        if ((int)psDbObj == int.MinValue)
                        {
                            return null;
                        }
                        return ((int)psDbObj).ToString();
                    }
                    if (psDbObj.GetType() == typeof(long))
                    {
                        if ((long)psDbObj == long.MinValue)
                        {
                            return null;
                        }
                        return ((long)psDbObj).ToString();
                    }
                    if (psDbObj.GetType() == typeof(double))
                    {
                        if ((double)psDbObj == double.MinValue)
                        {
                            return null;
                        }
                        return ((double)psDbObj).ToString(this.DoubleFormat);
                    }
                    if (psDbObj.GetType() == typeof(float))
                    {
                        if ((float)psDbObj == float.MinValue)
                        {
                            return null;
                        }
                        return ((float)psDbObj).ToString(this.DoubleFormat);
                    }
                }
                // Each of the low four bits adds one style to Regular; e.g. 5 (binary 0101) gives
                // Bold and Underline, and higher bits are ignored.
                if (psDbObj.GetType() == typeof(int) && propType == typeof(System.Drawing.FontStyle))
                {
                    int value = (int)psDbObj;
                    System.Drawing.FontStyle toReturn = System.Drawing.FontStyle.Regular;
                    if ((value & 1) == 1)
                    {
                        toReturn |= System.Drawing.FontStyle.Bold;
                    }
                    if ((value & 2) == 2)
                    {
                        toReturn |= System.Drawing.FontStyle.Italic;
                    }
                    if ((value & 4) == 4)
                    {
                        toReturn |= System.Drawing.FontStyle.Underline;
                    }
                    if ((value & 8) == 8)
                    {
                        toReturn |= System.Drawing.FontStyle.Strikeout;
                    }
                    return toReturn;
                }

                if (psDbObj.GetType() == typeof(string))
                {

                    // DateTime.Parse uses the current culture and throws on text it cannot read;
                    // nothing here catches that.
                    if (propType == typeof(DateTime))
                    {
                        return DateTime.Parse((string)psDbObj);
                    }
                    // The lowercased text is wrapped with the same marker on both sides before it
                    // is looked up in the lD() string; a match gives false, and any other text,
                    // including empty text, gives true.
                    if (propType == typeof(bool))
                    {
                        var checkString = StringTable.GetString121() + (psDbObj as string).ToLower() + StringTable.GetString121();

                        if (StringTable.lD().Contains(checkString))
                        {
                            return false;   
                        }
                        else
                        {
                            return true;
                        }
                    }
                    // Before parsing, one separator string is replaced with the other to match the
                    // constructor's flag: when UseCommaAsDecimalSeperator is true GetString185
                    // becomes GetString173, otherwise the reverse, and double.Parse then reads the
                    // result with the current culture.
                    if (propType == typeof(double))
                    {
                        return double.Parse(this.UseCommaAsDecimalSeperator ? (psDbObj as string).Replace(StringTable.GetString185(), StringTable.GetString173()) : (psDbObj as string).Replace(StringTable.GetString173(), StringTable.GetString185()));
                    }
                    if (propType == typeof(float))
                    {
                        return float.Parse(this.UseCommaAsDecimalSeperator ? (psDbObj as string).Replace(StringTable.GetString185(), StringTable.GetString173()) : (psDbObj as string).Replace(StringTable.GetString173(), StringTable.GetString185()));
                    }
                }

                // Any other pair, such as a long column into an int property or text into an int,
                // goes through Convert.ChangeType, which throws when the conversion is impossible.
                return Convert.ChangeType(psDbObj, propType);
        }
    }
}
