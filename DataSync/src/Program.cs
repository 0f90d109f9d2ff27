/*
 * Program entry point; Main does nothing and returns at once.
 */
namespace DataSync
{
    class Program
    {
        static void Main(string[] args)
        {
        }
    }
}
