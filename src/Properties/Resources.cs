/*
 * Exposes an embedded icon resource, building a new Icon on each access.
 */
using System.Drawing;

namespace EFML_Runtime.Properties
{
    internal static class Resources
    {
        internal static Icon Franksouza183_Fs_Apps_firefox => new Icon(typeof(Resources), "Franksouza183_Fs_Apps_firefox.ico");
    }
}
