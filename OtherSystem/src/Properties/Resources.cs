namespace OtherSystem.Properties
{
    /// <summary>
    /// The form's images. The loading picture is a blank placeholder.
    /// </summary>
    internal class Resources
    {
        internal static System.Drawing.Bitmap loading
        {
            get { return new System.Drawing.Bitmap(43, 46); }
        }
    }
}
