/*
 * Bank-hours settings within a policy.
 */
using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions.Policies {
  public class BankOptions
  {
    public BankOptions()
    {
      // Starts the bank on January 1 of the current local year, read at construction; a value that
      // is sent replaces it.
      BankStartDate = new DateTime(DateTime.Now.Year, 1, 1);
    }

    public double AdjustBank { get; set; }

    public double BankHoursMax { get; set; }

    public bool BankHoursOTRate { get; set; }

    public Int32 BankPayPeriod { get; set; }

    public DateTime BankStartDate { get; set; }

    public bool? PayBankHours { get; set; }

    public bool UseBank { get; set; }

    /// <summary>
    /// If this member is missing from the struct, it stays at 0.
    /// </summary>
    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public double BankDayMax { get; set; }
  }
}
