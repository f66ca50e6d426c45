using System;

namespace TORBELOR.Windows.Controls.Scopes
{
    /// <summary>
    /// Describes an abstraction on a block of code that is executed under a certain condition. The scope status will be represented by a flag and can be termined outside the block of code.
    /// </summary>
    public interface IScopeFlag
    {
        /// <summary>
        /// Gets a val ue that indicates whether a code block is executing under the scope.
        /// </summary>
        bool IsActive { get; }

        /// <summary>
        /// Gets an object that define the execution range of the scope - when disposed the scope will end.
        /// </summary>
        /// <returns>An object that define the execution range of the scope - when disposed the scope will end.</returns>
        IDisposable BeginScope();

        void OpenScope();
        void End();

        void Cancel();
    }
}
