using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace DetectionSystem
{
    /// <summary>
    /// Makes the WebBrowser control render as IE 11 (the FEATURE_BROWSER_EMULATION registry value
    /// for this program). Only Windows has that control setting; elsewhere there is nothing to set.
    /// </summary>
    public static class IEVersion
    {
        public static void BrowserEmulationSet()
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                return;
            }
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION"))
            {
                key.SetValue(Path.GetFileName(Application.ExecutablePath), 11001, RegistryValueKind.DWord);
            }
        }
    }
}
