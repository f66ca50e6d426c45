namespace TORBELOR.Windows.Controls.Book
{
  internal enum PageToNavigateTo
  {
    /// <summary>First page.</summary>
    First,

    /// <summary>Previous page.</summary>
    Previous,

    /// <summary>Next page.</summary>
    Next,

    /// <summary>Last page.</summary>
    Last
  }
}
