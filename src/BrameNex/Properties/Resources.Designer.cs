using System.Drawing;
using System.Resources;

namespace BrameNex.Properties
{
    /// <summary>
    /// Strongly typed access to Resources.resx.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager tResourceManager = new ResourceManager("BrameNex.Properties.Resources", typeof(Resources).Assembly);

        /// <summary>
        /// Program icon (blank placeholder).
        /// </summary>
        internal static Icon programIcon
        {
            get
            {
                return (Icon)tResourceManager.GetObject("programIcon");
            }
        }
    }
}
