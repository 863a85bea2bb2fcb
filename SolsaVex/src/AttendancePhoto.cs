/*
 * Photo record whose Pin, Date and Succeeded values select one photo's bytes.
 */
using System;

namespace SolsaVex
{
    public class AttendancePhoto
    {
        public int Pin { get; set; }
        public DateTime Date { get; set; }
        public bool Succeeded { get; set; }
    }
}
