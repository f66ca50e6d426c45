namespace TORBELOR.Windows.Controls.Book
{
  /// <summary>
  /// Specifies whether the angle is taken from the same axis as the book or from each individual page.
  /// </summary>
  public enum RelativeTo
  {
    /// <summary>
    /// Page angle will rotate with the <see cref="RadBook"/>.
    /// </summary>
    Book,

    /// <summary>
    /// Page angle will be detached from the <see cref="RadBook"/>'s angle.
    /// </summary>
    Page
  }
}
