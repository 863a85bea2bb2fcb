namespace NORDEVEX.Shared.SqlServer
{
    /// <summary>
    /// One wage record of an employee, as IWageRepository stores it.
    /// </summary>
    public class WageContainer
    {
    }
}

namespace NORDEVEX.Shared.IO
{
}
