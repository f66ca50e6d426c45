using System.Collections.Specialized;

namespace TORBELOR.Windows.Controls.Carousel.State
{
  /// <summary>
  /// Holds information regarding items source change.
  /// </summary>
  internal class SourceCollectionChangeInfo
  {
    /// <summary>
    /// Creates a new instance of the <see cref="SourceCollectionChangeInfo"/> class using the specified values.
    /// </summary>
    /// <param name="changeAction">The action that triggered the notification.</param>
    /// <param name="changeStartIndex">The start index of the change.</param>
    /// <param name="changedItemCount">The number of changed items.</param>
    /// <param name="totalItemCount">The total number of items after the change.</param>
    public SourceCollectionChangeInfo(NotifyCollectionChangedAction changeAction, int changeStartIndex,
      int changedItemCount, int totalItemCount)
    {
      this.ChangeAction = changeAction;
      this.ChangeStartIndex = changeStartIndex;
      this.ChangedItemCount = changedItemCount;
      this.TotalItemCount = totalItemCount;
    }

    /// <summary>
    /// Gets the action that triggered the change.
    /// </summary>
    /// <value>The change action.</value>
    public NotifyCollectionChangedAction ChangeAction
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets or sets a value indicating whether the collection can animate what we are about to insert.
    /// If set the collection waits for the animation to end before calculating the UI.
    /// </summary>
    /// <value>
    ///   <c>true</c> if should wait for animation; otherwise, <c>false</c>.
    /// </value>
    public bool ShouldAutoLoadItems
    {
      get;
      set;
    }

    /// <summary>
    /// Gets the start index of the change.
    /// </summary>
    /// <value>The start index.</value>
    public int ChangeStartIndex
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the number of changed items.
    /// </summary>
    /// <value>The number of changed items.</value>
    public int ChangedItemCount
    {
      get;
      private set;
    }

    /// <summary>
    /// Gets the total number of items after the change.
    /// </summary>
    /// <value>The total number of items  after the change.</value>
    public int TotalItemCount
    {
      get;
      private set;
    }
  }
}
