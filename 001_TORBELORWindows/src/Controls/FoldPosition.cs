  namespace TORBELOR.Windows.Controls
{
  /// <summary>
  /// Specifies the position of folds when folding is enabled.
  /// </summary>
  public enum FoldPosition
  {
    /// <summary>Folds are off</summary>
    None,

    /// <summary>Folds at top, left of page when page is on left.</summary>
    TopLeft,

    /// <summary>Folds at top, right of page when page is on left.</summary>
    TopRight,

    /// <summary>Folds at bottom, right of page when page is on left.</summary>
    BottomRight,

    /// <summary>Folds at bottom, left of page when page is on left.</summary>
    BottomLeft
  }
}
