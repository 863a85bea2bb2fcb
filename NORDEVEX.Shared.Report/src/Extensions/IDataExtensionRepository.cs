namespace NORDEVEX.Shared.Extensions
{
  /// <summary>
  /// The data repository a report extension is built over; the hosting program hands it in.
  /// </summary>
  public interface IDataExtensionRepository
  {
  }
}
