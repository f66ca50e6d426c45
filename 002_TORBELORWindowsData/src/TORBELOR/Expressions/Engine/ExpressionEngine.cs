/*
 * Parses formula text into an expression node tree, reports parse and translation errors with
 * source spans, and compiles trees into LINQ lambda expressions, either synchronously or on a
 * BackgroundWorker. ExpressionEngine lazily creates one runtime and one child of its global scope.
 * The translator model creates a fresh child of that scope for each translation and adds the
 * caller's parameters as variables there. The parser model reparses whenever its text changes,
 * sending each parser error through ErrorReported and setting HasErrors before it raises
 * ExpressionParsed. The translator model collects runtime errors in a listener, then replays them
 * through ErrorReported before publishing TranslatedExpression, so error handlers run before the
 * property change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

namespace TORBELOR.Expressions.Engine
{
    #region ExpressionEngine

    internal class ExpressionEngine
    {
        /// <summary>
        /// Created on first access through Runtime and not replaced afterwards, so every scope and
        /// translation of this engine shares one runtime.
        /// </summary>
        private ClrExpressionRuntime runtime;

        internal ClrExpressionRuntime Runtime
        {
            get
            {
                if (runtime == null)
                {
                    InitializeRuntime();
                }

                return runtime;
            }
        }

        private void InitializeRuntime()
        {
            runtime = ClrExpressionRuntime.CreateDefault();
        }

        private ExpressionExecutionScope scope;

        /// <summary>
        /// Reading Scope may also create the runtime, because the scope is built as a child of
        /// Runtime.GlobalScope.
        /// </summary>
        internal ExpressionExecutionScope Scope
        {
            get
            {
                if (scope == null)
                {
                    InitializeScope();
                }
                return scope;
            }
        }

        private void InitializeScope
            ()
        {
            // A child scope keeps variables and functions added for this engine out of the
            // runtime's global scope, while EffectiveVariables and EffectiveFunctions still reach
            // the globals through Parent.
            scope = Runtime.GlobalScope.CreateChildScope();
        }
    }
    #endregion

    #region Extension Class ExpressionExecutionScopeExtensions
    internal static class ExpressionExecutionScopeExtensions
    {
        /// <summary>
        /// Yields this scope's variables first, then each ancestor's in turn up to the root. A name
        /// defined at several levels appears once per level, so a caller wanting the nearest
        /// definition takes the first match.
        /// </summary>
        public static IEnumerable<VariableDefinition> EffectiveVariables(this ExpressionExecutionScope scope)
        {
            return SelfAndParents(scope).SelectMany(s => s.Variables);
        }

        public static IEnumerable<FunctionDefinition> EffectiveFunctions(this ExpressionExecutionScope scope)
        {
            return SelfAndParents(scope).SelectMany(s => s.Functions);
        }

        /// <summary>
        /// Follows Parent links until null. The scope itself is not included, only its ancestors.
        /// </summary>
        static IEnumerable<ExpressionExecutionScope> Parents(this ExpressionExecutionScope scope)
        {
            var parent = scope.Parent;
            while (parent != null)
            {
                yield return parent;
                parent = parent.Parent;
            }
        }

        static IEnumerable<ExpressionExecutionScope> SelfAndParents(this ExpressionExecutionScope scope)
        {
            // Puts the scope before its ancestors, giving nearest-first order, e.g. child, then
            // parent, then global.
            return new[] { scope }.Concat(scope.Parents());
        }
    }
    #endregion

    #region ExpressionModelBase
    internal abstract class ExpressionModelBase : INotifyPropertyChanged, IDisposable
    {
        #region Model
        
        #region Event ErrorReported
        /// <summary>
        /// Carries one error: the span of formula text it refers to and the message to show for it.
        /// </summary>
        internal class ErrorReportedEventArgs : EventArgs
        {
            internal ErrorReportedEventArgs(SourceSpan span, string message)
            {
                Span = span;
                Message = message;
            }

            internal SourceSpan Span { get; private set; }
            internal string Message { get; private set; }
        }
        internal event EventHandler<ErrorReportedEventArgs> ErrorReported;

        /// <summary>
        /// Virtual so derived models can keep their own bookkeeping around the event;
        /// ExpressionParserModel uses it to set HasErrors.
        /// </summary>
        protected virtual void OnErrorReported(SourceSpan span, string message)
        {
            RaiseErrorReported(new ErrorReportedEventArgs(span, message));
        }

        private void RaiseErrorReported(ErrorReportedEventArgs args)
        {
            if (ErrorReported != null)
            {
                ErrorReported(this, args);
            }
        }

        #endregion

        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        protected virtual void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            // Takes the member name from a lambda such as () => HasErrors, giving "HasErrors". The
            // body must be a plain member access, or the cast throws InvalidCastException.
            OnPropertyChanged(((MemberExpression)propertyExpression.Body).Member.Name);
        }
        #endregion

        #region IDisposable

        /// <summary>
        /// Standard dispose pattern: Dispose(bool) is empty here, and derived classes override it
        /// to release their own resources.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        #endregion
    }

    #endregion

    #region ExpressionParserModel

    /// <summary>
    /// Sent through ExpressionParsed after each parse with the resulting tree and whether any
    /// parser error was reported during that parse.
    /// </summary>
    internal class ExpressionParsedEventArgs : EventArgs
    {
        internal ExpressionNode Expression { get; private set; }
        internal bool HasErrors { get; private set; }

        internal ExpressionParsedEventArgs(ExpressionNode expression, bool hasErrors)
        {
            Expression = expression;
            HasErrors = hasErrors;
        }
    }

    internal class ExpressionParserModel : ExpressionModelBase
    {
        #region ParserModelParserErrorListener

        /// <summary>
        /// Bridges the parser's error callbacks to the owning model, so each error both raises
        /// ErrorReported and sets HasErrors.
        /// </summary>
        private class ParserModelParserErrorListener : ParserErrorListener
        {
            private readonly ExpressionParserModel expressionParserModel;
            public ParserModelParserErrorListener(ExpressionParserModel expressionParserModel)
                : base()
            { 
                this.expressionParserModel = expressionParserModel;
            }
		
            public override void ReportError(SourceSpan span, string message)
            {
                 expressionParserModel.OnErrorReported(span, message);
            }
        }
        #endregion
        #region Event ExpressionParsed

        internal event EventHandler<ExpressionParsedEventArgs> ExpressionParsed;

        #endregion

        private bool hasErrors;
        public bool HasErrors
        {
            get { return hasErrors; }
            private set
            {
                if (hasErrors != value)
                {
                    hasErrors = value;
                    // Raised only on an actual change, so several errors in one parse give a
                    // single notification.
                    OnPropertyChanged(() => HasErrors);
                }
            }
        }

        private string expressionText;

        public string ExpressionText
        {
            get { return expressionText; }
            set
            {
                // Assigning the same text again is ignored: no reparse and no ExpressionParsed
                // event.
                if (expressionText != value)
                {
                    expressionText = value;
                    OnPropertyChanged(() => ExpressionText);
                    // Parsing runs synchronously inside the setter, after the text change has been
                    // announced.
                    ParseExpression();
                }
            }
        }


        private ExpressionNode expression;

        public ExpressionNode Expression
        {
            get { return expression; }
            set
            {
                if (expression != value)
                {
                    expression = value;
                    OnPropertyChanged(() => Expression);
                }
            }
        }


        private void ParseExpression()
        {
            // Reset before parsing so HasErrors reflects only this parse; the error listener sets
            // it back to true during ExpressionParser.Parse.
            HasErrors = false;

            using (var sr = new StringSourceReader(ExpressionText))
            {
                var errorListener = new ParserModelParserErrorListener(this);
                var context = new ParserContext(sr, errorListener);
                // Setting Expression raises its change notification only when the new tree is a
                // different instance from the old one.
                Expression = ExpressionParser.Parse(context);
            }

            // Raised after the reader is disposed and after every error of this parse was
            // reported, so the HasErrors passed here is final.
            OnExpressionParsed(Expression, HasErrors);
        }

        private void OnExpressionParsed(ExpressionNode expressionNode, bool errors)
        {
            var handler = this.ExpressionParsed;

            if (handler != null)
            {
                handler(this, new ExpressionParsedEventArgs(expressionNode, errors));
            }
        }

        protected override void OnErrorReported(SourceSpan span, string message)
        {
            // The base raises ErrorReported first, so handlers still see HasErrors as it was
            // before this error; for the first error of a parse it is still false.
            base.OnErrorReported(span, message);
            HasErrors = true;
        }
    }

    #endregion

    #region ExpressionTranslatorModel

    internal class ExpressionTranslatorModel : ExpressionModelBase
    {
        /// <summary>
        /// Created lazily by TranslationWorker and reused for asynchronous translations until a busy
        /// run is cancelled by a newer request, which then gets a fresh worker.
        /// </summary>
        private BackgroundWorker translationWorker;


        private BackgroundWorker TranslationWorker
        {
            get
            {
                if (translationWorker == null)
                {
                    // Cancellation is enabled so that a new request can call CancelAsync on a run
                    // already in progress; progress is not reported.
                    translationWorker = new BackgroundWorker() { WorkerReportsProgress = false, WorkerSupportsCancellation = true };
                    translationWorker.DoWork += OnDoWork;
                    translationWorker.RunWorkerCompleted += OnRunWorkerCompleted;
                }

                return translationWorker;
            }
        }

        private void OnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled run has no result to publish, so errors and TranslatedExpression stay as
            // they were. BackgroundWorker raises this on the synchronization context that was
            // current at RunWorkerAsync, such as the WPF dispatcher.
            if (!e.Cancelled)
            {
                // e.Result holds the tuple that TranslateExpressionCore returned inside OnDoWork.
                var result = (Tuple<LambdaExpression, TranslatorModelRuntimeErrorListener>) e.Result;
                ProcessEvaluationResult(result);
            }
           
        }

        /// <summary>
        /// Shared by the synchronous and asynchronous paths. It replays each collected error
        /// through ErrorReported in the order reported, then publishes the lambda.
        /// </summary>
        private void ProcessEvaluationResult(Tuple<LambdaExpression, TranslatorModelRuntimeErrorListener> result)
        {
            if (result.Item2.HasErrors)
            {
                foreach (var error in result.Item2.Errors)
                {
                    OnErrorReported(error.Item1, error.Item2);
                }
            }

            TranslatedExpression = result.Item1;
        }

        /// <summary>
        /// Bundles the node and the parameters into the single object that RunWorkerAsync can hand
        /// to DoWork.
        /// </summary>
        private class AsyncExpressionTranslationArguments
        {
            internal ExpressionNode Expression { get; private set; }
            internal VariableDefinition[] Parameters { get; private set; }

            public AsyncExpressionTranslationArguments(ExpressionNode expression, VariableDefinition[] parameters)
            {
                Expression = expression;
                Parameters = parameters;
            }
        }

        /// <summary>
        /// Runs on a worker thread and only builds the result; raising the model's events and
        /// setting its properties is left to the completed handler.
        /// </summary>
        private void OnDoWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            if (!worker.CancellationPending)
            {
                var arguments = (AsyncExpressionTranslationArguments)e.Argument;
                e.Result = TranslateExpressionCore(arguments.Expression, arguments.Parameters);
            }
            e.Cancel = worker.CancellationPending;
        }

        /// <summary>
        /// Starts a background translation. The outcome arrives later through ErrorReported and
        /// TranslatedExpression, not as a return value.
        /// </summary>
        internal void TranslateExpressionAsync(ExpressionNode expressionNode, 
            params VariableDefinition[] parameters)
        {
            if (TranslationWorker.IsBusy)
            {
                TranslationWorker.CancelAsync();  
                translationWorker = null;
            }

            var args = new AsyncExpressionTranslationArguments(expressionNode, parameters);
            TranslationWorker.RunWorkerAsync(args);
        }

        internal ExpressionTranslatorModel(ExpressionEngine engine)
        {
            Engine = engine;
        }

        /// <summary>
        /// The engine whose scope and runtime every translation uses; fixed at construction.
        /// </summary>
        internal ExpressionEngine Engine { get; private set; }

        private LambdaExpression translatedExpression;

        public LambdaExpression TranslatedExpression
        {
            get { return translatedExpression; }
            private set
            {
                // Compared by reference, so whether a notification is raised depends on instance
                // identity, not on equal expression content.
                if (translatedExpression != value)
                {
                    translatedExpression = value;
                    OnPropertyChanged(() => TranslatedExpression);
                }
            }
        }

         /// <summary>
         /// Collects errors during evaluation instead of raising them at once, so they can be
         /// carried from the worker thread to the completed handler. HasErrors comes from the
         /// counting base class.
         /// </summary>
         internal  class TranslatorModelRuntimeErrorListener : CountingRuntimeErrorListener 
        {
             readonly List<Tuple<SourceSpan,  string>> errors;

             public IEnumerable<Tuple<SourceSpan, string>> Errors
             {
                 get { return errors; }
             }

             public TranslatorModelRuntimeErrorListener()
             {
                 errors = new List<Tuple<SourceSpan, string>>();
             }

            public override void ReportError(ExpressionNode node, string message)
            {
                // The base call keeps the error counted, so HasErrors turns true even when no span
                // can be found for the node.
                base.ReportError(node, message);

                
               
                var expressionSpan = GetExpressionSpan(node);

                // Errors with no usable span are left out of Errors but still counted, so
                // HasErrors can be true while Errors is empty.
                if (expressionSpan.IsValid)
                {
                    errors.Add(Tuple.Create(expressionSpan, message));
                }
            }


            /// <summary>
            /// Uses the node's own span when it is valid. Otherwise a binary node takes the span of
            /// its operands and a unary node that of its operand, recursively. A null node, or a
            /// node of another type without a span, gives the default or its own invalid span.
            /// </summary>
            private static SourceSpan GetExpressionSpan(ExpressionNode node)
            {
                SourceSpan result = new SourceSpan();

                if (node != null)
                {
                    result = node.Span();
                    
                    if (!result.IsValid) {
                        if (node.NodeType == ExpressionNodeType.Binary)
                        {
                            return GetExpressionSpan((BinaryExpressionNode)node);
                        }
                        // since we don't record spans in all unary expressions, we allow the inner 
                        // node to contribute the span
                        if (node.NodeType == ExpressionNodeType.Unary)
                        {
                            return GetExpressionSpan(((UnaryExpressionNode)node).Operand);
                        }
                    }

                }

                return result;
            }

            private static SourceSpan GetExpressionSpan(BinaryExpressionNode binary)
            {
                var left = GetExpressionSpan(binary.Left);
                var right = GetExpressionSpan(binary.Right);
                // Example: for a + b with the left span 0..1 and the right span 4..5, the result
                // spans 0..5. If either side has no valid span, the whole result is invalid.
                if (left.IsValid && right.IsValid)
                {
                    // since binary spans are range, we need to take left start to right end
                    return new SourceSpan(left.Start, right.End);
                }
                return SourceSpan.Invalid;
            }
        }
         /// <summary>
         /// Translate the expression node synchronously.
         /// </summary>
         internal void TranslateExpression(ExpressionNode expressionNode,
            params VariableDefinition[] parameters)
        {
            // Runs on the calling thread; errors and TranslatedExpression are published before
            // this returns.
            var result = TranslateExpressionCore(expressionNode, parameters);
            ProcessEvaluationResult(result);
        }


        private Tuple<LambdaExpression, TranslatorModelRuntimeErrorListener>
             TranslateExpressionCore(ExpressionNode expressionNode,  
            params VariableDefinition[] parameters)
        {
         // A fresh child scope for each call, so the parameter variables of one translation are
         // added only to this scope and never reach Engine.Scope or another translation.
         var scope = Engine.Scope.CreateChildScope();
         foreach (var v in parameters)
         {
             scope.AddVariable(v);
         }

            // A new listener for each call keeps the error lists of successive translations apart.
            var runtimeErrorListener = new TranslatorModelRuntimeErrorListener();


            var context = new ExpressionExecutionContext(expressionNode, scope, runtimeErrorListener);

            // The listener is returned with the lambda because errors are collected during
            // evaluation and must be replayed afterwards by ProcessEvaluationResult.
            var result = Tuple.Create(Engine.Runtime.EvaluateToLambdaExpression(context), runtimeErrorListener);

            return result;
        }
                       
    }


    #endregion
}
