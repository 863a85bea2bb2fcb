using System;

namespace NORDEVEX.Shared.Interfaces
{
    /// <summary>
    /// One employee's schedule for one day, as SchedulePainter draws it.
    /// </summary>
    public interface IEmployeeScheduleContainer
    {
        bool Checked { get; }

        bool Work { get; }

        string WorkStr { get; }

        DateTime Date { get; }

        bool IsTemplate { get; }

        string MiscStr { get; }

        string ShiftString { get; }

        string DepartmentCode { get; }

        string JobCode { get; }

        string TotalStr { get; }
    }
}
