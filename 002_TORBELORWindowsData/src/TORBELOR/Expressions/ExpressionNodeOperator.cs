namespace TORBELOR.Expressions
{
    /// <summary>
    /// Defines the possible binary operations for Expression nodes.
    /// </summary>
    internal enum ExpressionNodeOperator
    {
        /// <summary>
        /// Represents the addition operation = '+'.
        /// </summary>
        Add = 0,
        /// <summary>
        /// Represents the AND operation = '&&'.
        /// </summary>
        And,
        /// <summary>
        /// Represents the division operation = '/'.
        /// </summary>
        Divide,
        /// <summary>
        /// Represents the progame equality operator = '==' (two sequential equal signs).
        /// </summary>
        Equal,
        /// <summary>
        /// Represents the greater than operation = '>'.
        /// </summary>
        GreaterThan,
        /// <summary>
        /// Represents the greater than or equal operation = ">=".
        /// </summary>
        GreaterThanOrEqual,
        /// <summary>
        /// Represents the less than operation = '<'.
        /// </summary>
        LessThan,
        /// <summary>
        /// Represents the less than or equal = "<=".
        /// </summary>
        LessThanOrEqual,
        /// <summary>
        /// Represents the Modulo operation = '%'.
        /// </summary>
        Modulo,
        /// <summary>
        /// Represents the Multiply operation = '*'.
        /// </summary>
        Multiply,
        /// <summary>
        /// Represents the unary operation = '-' (single per node).
        /// </summary>
        Negate,
        /// <summary>
        /// Represents the Not operation = '!'.
        /// </summary>
        Not,
        /// <summary>
        /// Represents the not equal operation = '!='.
        /// </summary>
        NotEqual,
        /// <summary>
        /// Represents the OR operation = '||'.
        /// </summary>
        Or,
        /// <summary>
        /// Represents the Subtract operation = '-'.
        /// </summary>
        Subtract
    }
}
