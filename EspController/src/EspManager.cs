namespace EspController
{
    /// <summary>
    /// Has no members yet; nothing in the shown code uses it.
    /// </summary>
    public class EspManager
    {
        public EspManager()
        {

        }
    }
}
