/*
 * Main has an empty body, so running this does nothing.
 */
namespace Utils
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
