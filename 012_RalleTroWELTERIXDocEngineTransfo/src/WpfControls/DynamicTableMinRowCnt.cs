namespace RalleTro.WELTERIX.DocEngine.Transformation.PDF.WpfControls
{
  #region Using Directives

  using System.Collections.ObjectModel;

  #endregion

  /// <remarks>
  /// This class stores the minimum count of dynamic rows depending on the level
  /// of the dynamic ViewModel.
  /// </remarks>
  public class DynamicTableMinRowCount
  {
    /// <summary>
    /// Plain settable pair with no range check; the collection does not stop two entries from
    /// sharing a Level.
    /// </summary>
    public int Level { get; set; }
    public int MinCount { get; set; }
  }

  /// <summary>
  /// This class represents a collection of DynamicTableMinRowCount objects.
  /// </summary>
  public class DynamicTableMinRowCountCollection 
    : ObservableCollection<DynamicTableMinRowCount>
  {
  }
}
