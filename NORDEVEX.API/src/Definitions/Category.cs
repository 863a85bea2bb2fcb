using System;
using CookComputing.XmlRpc;

namespace NORDEVEX.API.Definitions {
  /// <summary>
  /// Pay or absence category; type, paid and overtime flags drive how hours count.
  /// </summary>
  public class Category : BaseDefinition {
    public Category()
    {
      // New categories are deletable unless the server says otherwise.
      CanDelete = true;
    }

    /// <summary>
    /// When true, hours in this category count toward the benefit balance.
    /// </summary>
    public Boolean AddToBenefit { get; set; }

    /// <summary>
    /// Whether or not this category can be deleted.
    /// </summary>
    public Boolean CanDelete { get; set; }

    /// <summary>
    /// Indicates whether or not this code can be exported.
    /// </summary>
    public Boolean CanExport { get; set; }

    /// <summary>
    /// Field Code, used as a reference for exports.
    /// </summary>
    public string FieldCode { get; set; }

    /// <summary>
    /// Indicates whether or not this is an overtime category
    /// </summary>
    public Boolean IsOvertime { get; set; }

    /// <summary>
    /// Indicates whether or not this category is paid
    /// </summary>
    public Boolean IsPaid { get; set; }

    /// <summary>
    /// Sticky categories carry StickyCategoryId; it is optional and null when absent.
    /// </summary>
    public Boolean IsSticky { get; set; }

    /// <summary>
    /// Marks a category the system itself defines.
    /// </summary>
    public Boolean IsSystem { get; set; }

    /// <summary>
    /// The Overtime COde to use if there is no overtime at all
    /// </summary>
    public string OT1None { get; set; }

    /// <summary>
    /// The Overtime COde to use if there is no overtime at all
    /// </summary>
    public string OT2None { get; set; }

    /// <summary>
    /// The Overtime COde to use if there is no overtime at all
    /// </summary>
    public string OT3None { get; set; }

    /// <summary>
    /// When true, this category takes the place of an absence on the same day.
    /// </summary>
    public Boolean OverridesAbsence { get; set; }

    /// <summary>
    /// Pays hours that fall inside the shift.
    /// </summary>
    public Boolean PayInside { get; set; }

    /// <summary>
    /// The Regular Time Code to use if there is no regular time at all
    /// </summary>
    public string RegNone { get; set; }

    [XmlRpcMissingMapping(MappingAction.Ignore)]
    public int? StickyCategoryId { get; set; }

    /// <summary>
    /// Type of Category - Hours, Money, Hours/Money
    /// </summary>
    public int Type { get; set; }
  }
}
