namespace Net2Base.DAO
{
    /// <summary>
    ///     Navigation and modification holder uf UserFld.
    /// </summary>
    public class UFPAndValue
    {
        #region Public properties

        public UFP UFProp { get; private set; }

        public object FieldValue { get; set; }

        /// <summary>
        /// True only after the constructor has shortened a value.
        /// </summary>
        public bool HasWarning => "" != LengthConstraintWarning;

        public string LengthConstraintWarning { get;private set; } = "";

        #endregion

        #region Constructors

        public UFPAndValue(UFP fld, object value)
        {
            UFProp = fld;
            // A maxlength of 0 means no limit. Only StrUFP and StrIntUFP carry a length, and for
            // those a non-null value has to be a string.
            var maxlength = 0;
            if (fld is StrUFP fldStr)
                maxlength = fldStr.MaxFieldLength;
            else if (fld is StrIntUFP fldStrInt) maxlength = fldStrInt.MaxLength;

            // ensure to not setting a string that is too long.
            if (value != null && maxlength > 0 && (value as string).Length > maxlength)
            {
                // Example: maxlength 4 and "12345" store "1234", and the warning keeps both texts.
                FieldValue = (value as string).Substring(0, maxlength);
                LengthConstraintWarning = string.Format(
                        "The value: '{0}' assigned to Net2Field: '{1}' was too long, it is shortened to: '{2}' ", value, fld,
                        FieldValue);
            }
            else
            {
                FieldValue = value;
            }
        }

        #endregion
    }

    /// <summary>
    ///     UFProp, a holder for user customizable fields.
    /// </summary>
    public class UFP
    {
        #region Public properties

        /// <summary>
        /// FieldName and IsEditable are fixed at construction. Only UIFieldName can change later.
        /// </summary>
        public string FieldName { get; private set; }

        public bool IsEditable { get; private set; }

        public string UIFieldName { get; set; }

        #endregion

        #region Constructors

        public UFP(string fieldName, bool isEditable)
        {
            FieldName = fieldName;
            IsEditable = isEditable;
        }

        #endregion

        #region Public methods

        public override string ToString()
        {
            // Prefers the display name and falls back to FieldName when it is null or empty.
            return !string.IsNullOrEmpty(UIFieldName) ? UIFieldName : FieldName;
        }

        #endregion
    }

    /// <summary>
    ///     For fields holding string values.
    /// </summary>
    public class StrUFP : UFP
    {
        #region Public properties

        public int MaxFieldLength { get; private set; }

        #endregion

        #region Constructors

        public StrUFP(string fieldName, int maxFieldLength, bool isEditable) : base(fieldName, isEditable)
        {
            MaxFieldLength = maxFieldLength;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// Lets code in this assembly change the length after construction, while the public setter
        /// stays private.
        /// </summary>
        internal void SetFieldLength(int maxLength)
        {
            MaxFieldLength = maxLength;
        }

        #endregion
    }

    /// <summary>
    ///     For fields holding date values.
    /// </summary>
    public class DateUFP : UFP
    {
        #region Public properties

        /// <summary>
        ///     the ISO-Formatting name of the culture to save the Dates as, if left empty, UI-set culture is used.
        /// </summary>
        public string CultureInfoName { get; set; }

        #endregion

        #region Constructors

        public DateUFP(string fieldName, bool isEditable) : base(fieldName, isEditable)
        {
        }

        #endregion
    }

    /// <summary>
    ///     For fields holding bool (boolean) values.
    /// </summary>
    public class BoolUFP : UFP
    {
        #region Public properties

        public bool MustBeInverted { get; set; }

        #endregion

        #region Constructors

        public BoolUFP(string fieldName, bool isEditable) : base(fieldName, isEditable)
        {
        }

        #endregion
    }

    /// <summary>
    ///     For fields holding integer values.
    /// </summary>
    public class IntUFP : UFP
    {
        #region Constructors

        public IntUFP(string fieldName, bool isEditable) : base(fieldName, isEditable)
        {
        }

        #endregion
    }

    /// <summary>
    ///     for fields holding string-integers.
    /// </summary>
    public class StrIntUFP : UFP
    {
        #region Public properties

        /// <summary>
        ///     max length on this kind of fieldtype in Net², 4 unless set otherwise.
        /// </summary>
        public int MaxLength { get; set; } = 4;

        #endregion

        #region Constructors

        public StrIntUFP(string fieldName, int maxLength, bool isEditable) : base(fieldName, isEditable)
        {
            // A maxLength of 0 or less turns truncation off in UFPAndValue.
            MaxLength = maxLength;
        }

        #endregion
    }
}
