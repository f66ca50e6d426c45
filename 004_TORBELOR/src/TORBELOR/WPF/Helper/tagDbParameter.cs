/*
 * Describes database parameters and table columns in terms of the program's own DataType
 * enumeration. tagDbParameter holds a parameter's name, caption, type, size, scale and string
 * value, filled either through the full constructor or property by property. tagDataColumn is
 * fixed at construction and maps its DataType to a column-type text and a default-value
 * expression. Its three-argument constructor derives the default from TypeToDefault, while the
 * four-argument one takes the default as given.
 */
using System;
using System.Data;

namespace TORBELOR.WPF.Helper
{
    public class tagDbParameter
    {
        /// <summary>
        /// Sets every property except ParameterCaption and Tag, which stay null until assigned.
        /// </summary>
        public tagDbParameter(string _ParameterName, DataType _DbType, int _Size, int _Scale, string _Value)
        {
            this.ParameterName = _ParameterName;
            this.DbType = _DbType;
            this.Size = _Size;
            this.Scale = _Scale;
            this.Value = _Value;
        }

        /// <summary>
        /// Leaves all properties at their type defaults, so strings are null and Size and Scale are
        /// zero.
        /// </summary>
        public tagDbParameter()
        {
        }
        public string ParameterName
        {
            get;
            set;
        }
        public string ParameterCaption
        {
            get;
            set;
        }
        public DataType DbType
        {
            get;
            set;
        }
        public int Size
        {
            get;
            set;
        }
        public int Scale
        {
            get;
            set;
        }
        /// <summary>
        /// No conversion to DbType happens here; the value is kept as the string given.
        /// </summary>
        public string Value
        {
            get;
            set;
        }
        public object Tag
        {
            get;
            set;
        }
    }
    /// <summary>
    /// Name, type, length and default are set only by the constructors and exposed read-only, so an
    /// instance never changes after creation.
    /// </summary>
    public class tagDataColumn
    {

        private string _name;
        private DataType _type;
        /// <summary>
        /// The length text is appended verbatim to the type name in SqlDbType, so it must carry its
        /// own brackets.
        /// </summary>
        private string _len;
        private string _defaultvalue;

        /// <summary>
        /// Returns a parenthesised default-value expression for the type; DT_DateTime, DT_Date and
        /// any unlisted value give an empty string, meaning no default.
        /// </summary>
        public static string TypeToDefault(DataType type)
        {
            string DefaultValue = string.Empty;
            switch (type)
            {
                default:
                    break;
                case DataType.DT_Binary:
                    DefaultValue = "(0)";
                    break;
                case DataType.DT_Number:
                    DefaultValue = "(0)";
                    break;
                case DataType.DT_String:
                    DefaultValue = "('')";
                    break;
                case DataType.DT_Image:
                    DefaultValue = "(0x00)";
                    break;
                case DataType.DT_DateTime:
                    break;
                case DataType.DT_Date:
                    break;
            }

            return DefaultValue;
        }

        /// <summary>
        /// Derives the default from the type, e.g. DT_Number gives "(0)".
        /// </summary>
        public tagDataColumn(string name, DataType type, string len)
        {
            this._name = name;
            this._type = type;
            this._len = len;
            this._defaultvalue = TypeToDefault(type);
        }
        /// <summary>
        /// Uses the supplied default without consulting TypeToDefault, so an empty or null default
        /// is kept as is.
        /// </summary>
        public tagDataColumn(string name, DataType type, string len, string defaultvalue)
        {
            this._name = name;
            this._type = type;
            this._len = len;
            this._defaultvalue = defaultvalue;
        }

        public string Name
        {
            get { return _name; }
        }


        /// <summary>
        /// Builds the column type text from the type and the length; e.g. DT_Number with length
        /// "(18,2)" yields "Decimal(18,2)", and DT_String with "(50)" yields "nvarchar2(50)" when
        /// TORBELORContext.Backend is Backend.Oracle and "nvarchar(50)" otherwise. Binary, image,
        /// date and datetime ignore the length, and unlisted types give an empty string.
        /// </summary>
        public string SqlDbType
        {
            get
            {
                string str = string.Empty;
                switch (this._type)
                {
                    case DataType.DT_Binary:
                        str = "Binary";
                        break;
                    case DataType.DT_Image:
                        str = "image";
                        break;
                    case DataType.DT_Number:
                        str = "Decimal" + _len;
                        break;
                    case DataType.DT_String:
                        if (TORBELORContext.Backend == Backend.Oracle)
                            str = "nvarchar2" + _len;
                        else
                            str = "nvarchar" + _len;
                        break;
                    case DataType.DT_Date:
                        str = "DATE";
                        break;
                    case DataType.DT_DateTime:
                        str = " DATETIME ";
                        break;
                    default:
                        break;
                }

                return str;
            }
        }


        public string DefaultValue
        {
            get
            {
                return _defaultvalue;
            }
        }

        public DataType Type
        {
            get
            {
                return _type;
            }
        }
    }
}
