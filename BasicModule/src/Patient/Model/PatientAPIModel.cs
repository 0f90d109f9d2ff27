/*
 * Holds one patient record, and can build one from an apply-record row by parsing and rounding its
 * measurements, coding its sex and taking its local id. Name and NamePy are computed from the two
 * name parts on each read rather than stored.
 */
using BasicModule.SqlData.Model;
using System;
using System.Linq;
using System.Text;
using Tool;

namespace BasicModule.Patient.Model
{
    public class PatientAPIModel : ICloneable
    {
        public PatientAPIModel()
        {
        }

        /// <summary>
        /// Birthday must have a value, since .Value on a null DateTime? throws
        /// InvalidOperationException.
        /// </summary>
        public PatientAPIModel(ViewPftestApplyRecord viewRecord)
        {
            // Empty text gives "0"; other text is parsed and rounded to one decimal, with halves
            // rounded away from zero. For example, "170.25" gives "170.3", and "170" stays "170".
            this.Height = string.IsNullOrEmpty(viewRecord.Height) ? "0" : Math.Round(double.Parse(viewRecord.Height), 1, MidpointRounding.AwayFromZero).ToString();
            this.Weight = string.IsNullOrEmpty(viewRecord.Weight) ? "0" : Math.Round(double.Parse(viewRecord.Weight), 1, MidpointRounding.AwayFromZero).ToString();
            // Sex is "0" only when the row's text equals the localized male title; any other
            // value, including null, gives "1".
            this.Sex = (viewRecord.Sex == GlobalAttributes.GetString("editPatientFormMaleTitle") ? "0" : "1");
            this.Birth = ToolManager.ConvertToTimeStamp(viewRecord.Birthday.Value).ToString();
            this.FirstName = viewRecord.PatientName;
            this.IdCard = viewRecord.IdCard;
            this.Address = viewRecord.ContactAddress ?? "";
            // No address type comes from the row, so -1 is set, and PatientConfirmFlag starts at
            // 0.
            this.AddressType = -1;
            this.Position = viewRecord.Occupation ?? "";
            this.Phone = viewRecord.Mobile ?? "";
            this.PatientConfirmFlag = 0;
            this.Id = viewRecord.LocalPatientId;//新增本地唯一id
        }

        public string FirstName { get; set; }
        public string SecondName { get; set; }
        public string Name
        {
            get
            {
                // Second name comes first with a space between, for example SecondName "Li" and
                // FirstName "Ming" give "Li Ming". One missing part gives the other alone, so a
                // whole name kept in FirstName (a hospital's apply record) is stored as it came.
                return (SecondName + " " + FirstName).Trim();
            }
        }
        /// <summary>
        /// Takes the first character of SecondName, then of FirstName, skipping empty parts. "Li"
        /// and "Ming" give "LM", a FirstName of "Ming" alone gives "M", and neither part gives "".
        /// </summary>
        public string NamePy
        {
            get
            {
                string namepy = "";
                if (!string.IsNullOrEmpty(SecondName))
                    namepy += SecondName.ToCharArray().First();
                if (!string.IsNullOrEmpty(FirstName))
                    namepy += FirstName.ToCharArray().First();
                return namepy;
            }
        }
        public string IdCard { get; set; }
        public int Ethnicity { get; set; }
        public string Sex { get; set; }
        public string Birth { get; set; }
        public string Weight { get; set; }
        public string Height { get; set; }

        public string PersonalIllness { get; set; }
        public string FamilyIllness { get; set; }
        public Int64? LastTestTime { get; set; }
        public string DangerFactors { get; set; }

        public string Position { get; set; }
        public string Phone { get; set; }
        public string Address { get; set; }

        public string Id { get; set; }
        public string uuid { get; set; }
        public int WorkAge { get; set; }
        public int AddressType { get; set; }

        public string DiseaseSymptom { get; set; }
        public string CopdHistory { get; set; }
        public string DiagnosticInfo { get; set; }

        public string MedicineRecord { get; set; }
        public int CreateId { get; set; }
        public int UpdateId { get; set; }
        public long CreateTime { get; set; }
        public long UpdateTime { get; set; }
        public int PatientConfirmFlag { get; set; }

        public int HospitalNumberType { get; set; }

        public int Source { get; set; }

        /// <summary>
        /// Every field is a string or a value type, so this member-by-member copy shares nothing
        /// that can be changed in place.
        /// </summary>
        public PatientAPIModel Clone()
        {
            return (PatientAPIModel)MemberwiseClone();
        }

        object ICloneable.Clone()
        {
            return Clone();
        }

    }
}
