/*
 * Holds one injection record as string properties and makes lists of such records sortable by
 * injection date, newest first, through IComparable.
 */
using System;

namespace BasicModule.Desensitization.Model
{
    public class DesensitizationInjectAPIModel : IComparable
    {
        public string id { get; set; }
        public string uid { get; set; }
        public string name { get; set; }
        public string sex { get; set; }
        public string birth { get; set; }
        public string number { get; set; }
        public string therapy_status { get; set; }
        public string hospital_id { get; set; }
        public string department_id { get; set; }
        public string week_num { get; set; }
        /// <summary>
        /// Must hold an integer string that long.Parse accepts, since CompareTo parses it on every
        /// comparison; null or non-numeric text makes sorting throw.
        /// </summary>
        public string inject_date { get; set; }
        public string inject_num { get; set; }
        public string health_status { get; set; }
        public string before_pef { get; set; }
        public string after_pef { get; set; }
        public string before_pef_time { get; set; }
        public string after_pef_time { get; set; }
        public string bottle_num { get; set; }
        public string concentration { get; set; }
        public string inject_dose { get; set; }
        public string inject_part1 { get; set; }
        public string inject_part1_time { get; set; }
        public string inject_part2 { get; set; }
        public string inject_part2_time { get; set; }
        public string inject_separate { get; set; }
        public string immed_wheal_size { get; set; }
        public string immed_reaction { get; set; }
        public string immed_reaction_time { get; set; }
        public string immed_handling { get; set; }
        public string delay_wheal_size { get; set; }
        public string delay_reaction { get; set; }
        public string delay_reaction_time { get; set; }
        public string delay_handling { get; set; }
        public string doctor_id { get; set; }
        public string timestamp { get; set; }
        public string state { get; set; }
        public string next_inject_date1 { get; set; }
        public string next_inject_date2 { get; set; }
        public string next_inject_date3 { get; set; }
        public string next_inject_date4 { get; set; }
        public int CompareTo(object obj)
        {
            // The cast throws InvalidCastException for objects of any other type, and a null obj
            // passes the cast but fails when its inject_date is read.
            DesensitizationInjectAPIModel other = (DesensitizationInjectAPIModel)obj;

            // Compares other against this instead of the reverse, so larger inject_date values
            // sort first: with this at 100 and other at 200, the result is 1 and this record sorts
            // after the other.
            return long.Parse(other.inject_date).CompareTo(long.Parse(this.inject_date));
        }
    }
}
