namespace TORBELOR.Windows.Controls
{
    /// <summary>
    /// This defines edit controls actions on lost focus default actions.
    /// </summary>
    public enum ActionOnLostFocus
    {
        /// <summary>
        /// On lost focus cancel edit operation.
        /// </summary>
        CancelEdit,
        /// <summary>
        /// On lost focus commit edit operation.
        /// </summary>
        CommitEdit,
        /// <summary>
        /// On lost focus do nothing.
        /// </summary>
        None
    }
}
