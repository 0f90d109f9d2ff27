/*
 * Holds one desensitization record as received from the server, with every field kept as a string
 * under its JSON key name. Records are ordered by injection date: CompareTo parses inject_date as
 * a number and compares in reverse, so sorting a list puts the largest value first.
 */
using System;

namespace BasicModule.Desensitization.Model
{
   public class DesensitizationAPIModel : IComparable
    {

        public String Id { get; set; }

        public String Uid { get; set; }

        public String Week_Num { get; set; }

        public String inject_date { get; set; }

        public String inject_num { get; set; }

        public String health_status { get; set; }

        public String before_pef { get; set; }

        public String after_pef { get; set; }

        public String before_pef_time { get; set; }

        public String after_pef_time { get; set; }

        public String bottle_num { get; set; }

        public String concentration { get; set; }

        public String inject_dose { get; set; }

        public String inject_part1 { get; set; }

        public String inject_part1_time { get; set; }

        public String inject_part2 { get; set; }

        public String inject_part2_time { get; set; }

        public String inject_separate { get; set; }

        public String immed_handling { get; set; }

        public String immed_reaction { get; set; }

        public String immed_reaction_time { get; set; }

        public String immed_wheal_size { get; set; }

        public String delay_reaction { get; set; }

        public String delay_reaction_time { get; set; }

        public String delay_handling { get; set; }

        public String delay_wheal_size { get; set; }

        public String doctor_id { get; set; }

        public String timestamp { get; set; }

        public String state { get; set; }

        public int CompareTo(object obj)
        {
			// obj must be a DesensitizationAPIModel, or the cast throws InvalidCastException.
			DesensitizationAPIModel m = (DesensitizationAPIModel)obj;
			// The operands are swapped: for this = 100 and other = 200, 200.CompareTo(100) is 1,
			// so this sorts after other and List.Sort gives descending order. A non-numeric
			// inject_date makes long.Parse throw.
			return long.Parse(m.inject_date).CompareTo(long.Parse(this.inject_date));
		}
    }
}
