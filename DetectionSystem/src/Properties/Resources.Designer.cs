namespace DetectionSystem.Properties
{
    /// <summary>The program's images (blank placeholders), read from Properties/Resources.resx.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("DetectionSystem.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }


        internal static System.Drawing.Bitmap AddCondition
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("AddCondition"); }
        }

        internal static System.Drawing.Bitmap Aggravation_His
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Aggravation_His"); }
        }

        internal static System.Drawing.Bitmap Cancel
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Cancel"); }
        }

        internal static System.Drawing.Bitmap Capacity_Calibration
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Capacity_Calibration"); }
        }

        internal static System.Drawing.Bitmap Custorm1_Bro
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Custorm1_Bro"); }
        }

        internal static System.Drawing.Bitmap Custorm1_Fvc
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Custorm1_Fvc"); }
        }

        internal static System.Drawing.Bitmap Custorm2_Bro
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Custorm2_Bro"); }
        }

        internal static System.Drawing.Bitmap DailyInspection
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DailyInspection"); }
        }

        internal static System.Drawing.Bitmap Danager
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Danager"); }
        }

        internal static System.Drawing.Bitmap DeleteIcon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DeleteIcon"); }
        }

        internal static System.Drawing.Bitmap Delete_Minus
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Delete_Minus"); }
        }

        internal static System.Drawing.Bitmap Delete_Red
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Delete_Red"); }
        }

        internal static System.Drawing.Bitmap Diagnosis
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Diagnosis"); }
        }

        internal static System.Drawing.Bitmap Down
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Down"); }
        }

        internal static System.Drawing.Bitmap DownIcon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("DownIcon"); }
        }

        internal static System.Drawing.Bitmap Drop_Out
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Drop_Out"); }
        }

        internal static System.Drawing.Bitmap Empty_People
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Empty_People"); }
        }

        internal static System.Drawing.Bitmap Env
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Env"); }
        }

        internal static System.Drawing.Bitmap Explanation
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Explanation"); }
        }

        internal static System.Drawing.Bitmap Family
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Family"); }
        }

        internal static System.Drawing.Bitmap FeedbackCenter
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("FeedbackCenter"); }
        }

        internal static System.Drawing.Bitmap Fv_Icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Fv_Icon"); }
        }

        internal static System.Drawing.Bitmap Left
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Left"); }
        }

        internal static System.Drawing.Bitmap Linear_Verification
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Linear_Verification"); }
        }

        internal static System.Drawing.Bitmap Logo
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Logo"); }
        }

        internal static System.Drawing.Bitmap Main_Icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Main_Icon"); }
        }

        internal static System.Drawing.Bitmap MatchingCooperate
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("MatchingCooperate"); }
        }

        internal static System.Drawing.Bitmap MatchingException
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("MatchingException"); }
        }

        internal static System.Drawing.Bitmap Medicine_Icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Medicine_Icon"); }
        }

        internal static System.Drawing.Bitmap More_Empty
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("More_Empty"); }
        }

        internal static System.Drawing.Bitmap More_Empty_en
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("More_Empty_en"); }
        }

        internal static System.Drawing.Bitmap NewTest
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NewTest"); }
        }

        internal static System.Drawing.Bitmap Normal_Bro
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Normal_Bro"); }
        }

        internal static System.Drawing.Bitmap Normal_Bro_en
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Normal_Bro_en"); }
        }

        internal static System.Drawing.Bitmap Normal_Fvc
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Normal_Fvc"); }
        }

        internal static System.Drawing.Bitmap Normal_Fvc_en
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Normal_Fvc_en"); }
        }

        internal static System.Drawing.Bitmap Note
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Note"); }
        }

        internal static System.Drawing.Bitmap Note_Icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Note_Icon"); }
        }

        internal static System.Drawing.Bitmap Rect_Blue
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Rect_Blue"); }
        }

        internal static System.Drawing.Bitmap Rect_Gray
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Rect_Gray"); }
        }

        internal static System.Drawing.Bitmap RedError
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("RedError"); }
        }

        internal static System.Drawing.Bitmap Report_Item
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Report_Item"); }
        }

        internal static System.Drawing.Bitmap Right
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Right"); }
        }

        internal static System.Drawing.Bitmap Specification_Bro
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Specification_Bro"); }
        }

        internal static System.Drawing.Bitmap Specification_Bro_en
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Specification_Bro_en"); }
        }

        internal static System.Drawing.Bitmap Specification_Fvc
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Specification_Fvc"); }
        }

        internal static System.Drawing.Bitmap Specification_Fvc_en
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Specification_Fvc_en"); }
        }

        internal static System.Drawing.Bitmap Standbying
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Standbying"); }
        }

        internal static System.Drawing.Bitmap Symptom
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Symptom"); }
        }

        internal static System.Drawing.Bitmap Testing
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Testing"); }
        }

        internal static System.Drawing.Bitmap Testing_en
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Testing_en"); }
        }

        internal static System.Drawing.Bitmap Up
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Up"); }
        }

        internal static System.Drawing.Bitmap Vt_Icon
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Vt_Icon"); }
        }

        internal static System.Drawing.Bitmap caveat_red
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("caveat_red"); }
        }

        internal static System.Drawing.Bitmap download
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("download"); }
        }

        internal static System.Drawing.Bitmap finish_blue
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("finish_blue"); }
        }

        internal static System.Drawing.Bitmap horn
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("horn"); }
        }

        internal static System.Drawing.Bitmap import680Data
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("import680Data"); }
        }

        internal static System.Drawing.Bitmap import680Dataing
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("import680Dataing"); }
        }

        internal static System.Drawing.Bitmap loading
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("loading"); }
        }

        internal static System.Drawing.Bitmap notnetwork
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("notnetwork"); }
        }

        internal static System.Drawing.Bitmap print
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("print"); }
        }

        internal static System.Drawing.Bitmap question
        {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("question"); }
        }
    }
}
