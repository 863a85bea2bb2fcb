using System;

namespace NORDEVEX.Shared.Interfaces
{
    /// <summary>
    /// A pay policy as the report dialogs need it; ToString gives its display name.
    /// </summary>
    public interface IPolicyContainer
    {
        int id { get; }

        DateTime PayStartDate { get; }

        /// <summary>
        /// An <see cref="En_PayPeriod"/> value.
        /// </summary>
        int PayPeriod { get; }

        int SemimonthlyDays { get; }
    }
}
