/*
 * Kinds of difference for an item: none, added, changed or deleted.
 */
namespace NORDEVEX.Shared.Desktop.WPF
{
    public enum DiffEnum
    {
        None = 0,
        Added = 1,
        Changed = 2,
        Deleted = 3
    }
}
