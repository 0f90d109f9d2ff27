namespace EspController
{
    /// <summary>
    /// Has no members, and nothing in the solution uses it.
    /// </summary>
    public class EspManager
    {
        public EspManager()
        {

        }
    }
}
