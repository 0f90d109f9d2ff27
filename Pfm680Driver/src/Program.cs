/*
 * Holds an empty Main, so running this program does nothing.
 */
namespace Pfm680Driver
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
