namespace TORBELOR.Windows.Controls
{
  /// <summary>
  /// Specifies possible values for the hard reading pages.
  /// When a page is static or hard cover,
  /// the page does not move and is always visible.
  /// </summary>
  public enum HardPages
  {
    /// <summary>First and last pages are auto-detected to be hard covers.</summary>
    None,

    /// <summary>First page is auto-detected to be a hard cover.</summary>
    First,

    /// <summary>Last page is auto-detected to be a hard cover.</summary>
    Last,

    /// <summary>First and last pages are auto-detected to be hard covers (same as None).</summary>
    FirstAndLast,

    /// <summary>All pages of the book are not to be flipped.</summary>
    All,

    /// <summary>There are no hard covers unless you set some.</summary>
    Custom
  }
}
