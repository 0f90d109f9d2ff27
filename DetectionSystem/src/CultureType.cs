/*
 * Selects the interface language: English is 0, Chinese 1, Unkown 2.
 */
namespace DetectionSystem
{
    public enum CultureType
    {
        CultureTypeEnglish = 0,                 //英文
        CultureTypeChinese,                     //简体中文
        CultureTypeUnkown
    }
}
