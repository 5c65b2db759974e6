/*
 * Keeps the main window's size and position as per-user settings through ApplicationSettingsBase,
 * with defaults for the first run.
 */
using System.Configuration;
using System.Drawing;

namespace CaseNotes
{
    // The window's size and position, kept for the next start.
    public class MyUserSettings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        [DefaultSettingValue("1010, 750")]
        public Size AppSize
        {
            get { return (Size)this["AppSize"]; }
            set { this["AppSize"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("250, 100")]
        public Point AppLocation
        {
            get { return (Point)this["AppLocation"]; }
            set { this["AppLocation"] = value; }
        }
    }
}
