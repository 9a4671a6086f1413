/*
 * Lazily creates one ResourceManager for the CalneZa.AddinImages resources in this assembly, then
 * returns the aero_link_l icon from it on each get.
 */
namespace CalneZa
{
    /// <summary>
    /// Strongly typed access to the images in AddinImages.resx.
    /// </summary>
    internal class AddinImages
    {
        private static System.Resources.ResourceManager resourceMan;

        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new System.Resources.ResourceManager("CalneZa.AddinImages", typeof(AddinImages).Assembly);
                }
                return resourceMan;
            }
        }

        internal static System.Drawing.Icon aero_link_l
        {
            get
            {
                // GetObject runs on every get; a missing resource gives null, and an object that
                // is not an Icon fails the cast.
                return (System.Drawing.Icon)ResourceManager.GetObject("aero_link_l");
            }
        }
    }
}
