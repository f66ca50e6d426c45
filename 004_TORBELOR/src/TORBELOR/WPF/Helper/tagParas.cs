/*
 * Builds a parameter definition from comma-separated text of the form name, type code, default,
 * and keeps the parameter's current value alongside its default.
 */
using TORBELOR.Common;
using System;




namespace TORBELOR.WPF.Helper
{
    public class tagParas
    {
        private object _ParDefaultValue;
        private string _ParName;
        /// <summary>
        /// String until the type code in part 1 says otherwise, which also applies to the
        /// parameterless constructor.
        /// </summary>
        private tagParType _ParType = tagParType.String;
        private object _ParValue;


        public tagParas()
        {
        }

        /// <summary>
        /// Reads parts by position: 0 is the name, 1 the type code, 2 the default text, and later
        /// parts are ignored. Example: "Qty,N,5" gives Name "Qty", type Number and both values from
        /// ToDecimal of "5"; "Qty" alone keeps type String and leaves both values null. A null
        /// KeyList throws on Split.
        /// </summary>
        public tagParas(string KeyList)
        {
            _ParDefaultValue = null;
            string[] keyA = KeyList.Split(',');
            for (int i = 0; i < keyA.GetLength(0); i++)
            {
                switch (i)
                {
                    case (0):
                        _ParName = keyA[i].ToString();
                        break;
                    case (1):
                        // Only "C", "N" and "L" (after ToUpperEx) are recognised; any other code,
                        // including an empty one, falls back to String.
                        switch (keyA[i].ToUpperEx())
                        {
                            case ("C"):
                                _ParType = tagParType.String;
                                break;
                            case ("N"):
                                _ParType = tagParType.Number;
                                break;
                            case ("L"):
                                _ParType = tagParType.Logic;
                                break;
                            default:
                                _ParType = tagParType.String;
                                break;
                        }
                        // Seeds both values from the type so a two-part definition still has one:
                        // false, an empty string, or a boxed int 0 for Number, whereas a third
                        // part stores the ToDecimal result instead.
                        switch (_ParType)
                        {
                            case (tagParType.Logic):
                                _ParDefaultValue = false;
                                _ParValue = false;
                                break;
                            case (tagParType.String):
                                _ParDefaultValue = "";
                                _ParValue = "";
                                break;
                            case (tagParType.Number):
                                _ParDefaultValue = 0;
                                _ParValue = 0;
                                break;
                        }
                        break;
                    case (2):
                        // Relies on part 1 having set _ParType. A Logic default other than Y,
                        // TRUE, N or FALSE keeps the false from part 1, so "Flag,L,1" stays false.
                        switch (_ParType)
                        {
                            case (tagParType.Logic):
                                if (keyA[i].ToUpperEx() == "Y" || keyA[i].ToUpperEx() == "TRUE")
                                {
                                    _ParDefaultValue = true;
                                    _ParValue = true;
                                }

                                if (keyA[i].ToUpperEx() == "N" || keyA[i].ToUpperEx() == "FALSE")
                                {
                                    _ParDefaultValue = false;
                                    _ParValue = false;
                                }
                                break;
                            case (tagParType.String):
                                _ParDefaultValue = keyA[i];
                                _ParValue = keyA[i];
                                break;
                            case (tagParType.Number):
                                _ParDefaultValue = keyA[i].ToDecimal();
                                _ParValue = keyA[i].ToDecimal();
                                break;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Starts equal to DefaultValue; assigning it leaves DefaultValue unchanged, so the
        /// original default can still be read back.
        /// </summary>
        public object ParValue
        {
            get { return _ParValue; }
            set { _ParValue = value; }
        }

        public object DefaultValue
        {
            get { return _ParDefaultValue; }
            set { _ParDefaultValue = value; }
        }

        /// <summary>
        /// 变量名称
        /// </summary>
        public string Name
        {
            get { return _ParName; }
            set { _ParName = value; }
        }

        /// <summary>
        /// 类型
        /// </summary>
        public tagParType pType
        {
            get { return _ParType; }
            set { _ParType = value; }
        }
    }
    //tagParas
}
