using System;

namespace SolsaVex
{
    /// <summary>
    /// Action is 0 for finger or card punches; ActionParam and MealWaivingState are nullable
    /// because only some punches carry them.
    /// </summary>
    public class PunchData
    {
        /// <summary>
        ///   PIN of the user who produced this punch
        /// </summary>
        public int Pin { get; set; }

        /// <summary>
        ///   Date and time of the punch
        /// </summary>
        public DateTime Date { get; set; }

        /// <summary>
        ///   Code of the key pressed by the user, or 0 for a non-key punch such as finger or card
        /// </summary>
        public int Action { get; set; }

        /// <summary>
        ///   Some actions have a parameter, such as confirmation or attendance reason
        /// </summary>
        public int? ActionParam { get; set; }

        /// <summary>
        ///   Determines whether the punch is a card, finger, pin etc
        /// </summary>
        public int VerifyType { get; set; }

        /// <summary>
        ///   Meal waving state for a canteen workflow
        /// </summary>
        public int? MealWaivingState { get; set; }
    }
}
