/*
 * Holds three public boolean flags, Vc, Mvv and Fvc, each false until set.
 */
namespace DetectionSystem
{
    public class SheetItems
    {
        public bool Vc;
        public bool Mvv;
        public bool Fvc;
    }
}
