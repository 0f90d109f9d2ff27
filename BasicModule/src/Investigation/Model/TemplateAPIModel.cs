/*
 * Holds one template's content, type, remark, modify flag and order. Clone gives a
 * member-by-member copy, which for these string and integer fields leaves nothing shared that can
 * be changed in place.
 */
using System;


namespace BasicModule.Investigation.Model
{
    public class TemplateAPIModel : ICloneable
    {
        public int? Id { get; set; }
        public String Content { get; set; }
        public int Type { get; set; }
        public String Remark { get; set; }
        public int IsModify { get; set; }
        public int OrderNum { get; set; }

        public TemplateAPIModel Clone()
        {
            return (TemplateAPIModel)MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}
