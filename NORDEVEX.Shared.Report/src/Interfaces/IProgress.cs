namespace NORDEVEX.Shared.Interfaces
{
  /// <summary>
  /// A progress display a report steps while it prepares its data.
  /// </summary>
  public interface IProgress
  {
    /// <summary>
    /// Gets or sets a value indicating whether the progress is shown.
    /// </summary>
    bool IsProgress { get; set; }

    /// <summary>
    /// Gets or sets the number of steps.
    /// </summary>
    int Maximum { get; set; }

    /// <summary>
    /// Advances the progress by one step.
    /// </summary>
    void PerformStep();
  }
}
