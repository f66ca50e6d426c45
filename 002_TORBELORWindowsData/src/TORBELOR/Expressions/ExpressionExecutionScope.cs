/*
 * What a formula is translated against: nested scopes of variables and functions, and the
 * context that carries the node, its scope and the error listener to the runtime.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace TORBELOR.Expressions
{
    /// <summary>
    /// Variables and functions visible to a formula; a name not found here is looked up in Parent.
    /// </summary>
    internal class ExpressionExecutionScope
    {
        private readonly List<VariableDefinition> variables = new List<VariableDefinition>();
        private readonly List<FunctionDefinition> functions = new List<FunctionDefinition>();

        internal ExpressionExecutionScope(ExpressionExecutionScope parent)
        {
            Parent = parent;
        }

        public ExpressionExecutionScope Parent { get; }

        public IEnumerable<VariableDefinition> Variables => variables;

        public IEnumerable<FunctionDefinition> Functions => functions;

        public ExpressionExecutionScope CreateChildScope()
        {
            return new ExpressionExecutionScope(this);
        }

        public void AddVariable(VariableDefinition variable)
        {
            variables.Add(variable);
        }

        internal void AddFunction(FunctionDefinition function)
        {
            functions.Add(function);
        }
    }

    /// <summary>
    /// A named value; a formula reads it as a constant.
    /// </summary>
    internal class VariableDefinition
    {
        public VariableDefinition(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public object Value { get; }
    }

    /// <summary>
    /// A parameter of the translated lambda. A formula's names are read as members of the
    /// parameter with the empty name.
    /// </summary>
    internal class ParameterDefinition : VariableDefinition
    {
        public ParameterDefinition(string name, Type type)
            : base(name, null)
        {
            Type = type;
        }

        /// <summary>
        /// The parameter's type; null stands for object.
        /// </summary>
        public Type Type { get; }
    }

    /// <summary>
    /// A static method that a formula calls by Name.
    /// </summary>
    internal class FunctionDefinition
    {
        public FunctionDefinition(string name, MethodInfo method)
        {
            Name = name;
            Method = method;
        }

        public string Name { get; }

        public MethodInfo Method { get; }
    }

    /// <summary>
    /// One translation's node, scope and error listener.
    /// </summary>
    internal class ExpressionExecutionContext
    {
        public ExpressionExecutionContext(ExpressionNode node, ExpressionExecutionScope scope, CountingRuntimeErrorListener errorListener)
        {
            Node = node;
            Scope = scope;
            ErrorListener = errorListener;
        }

        public ExpressionNode Node { get; }

        public ExpressionExecutionScope Scope { get; }

        public CountingRuntimeErrorListener ErrorListener { get; }
    }
}
