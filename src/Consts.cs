/*
 * Holds shared settings in one class: service URL templates and endpoints, product identity
 * strings, an options key path template and layout sizes.
 */
using System.Windows.Forms;

namespace CalneZa
{
    class Consts
    {
        /// <summary>
        /// The compose and tracking URLs contain a {0} placeholder, so they must be formatted
        /// before they can be requested.
        /// </summary>
        internal const string urlCompose = "https://demo.service-host.example/redirect/compose?e={0}&t=YOUR_ACCESS_TOKEN";
        internal const string urlTracking = "https://demo.service-host.example/redirect/emails?e={0}&t=YOUR_ACCESS_TOKEN";
        internal const string urlReplyPost = "https://demo.service-host.example/api/email_reply";
        internal const string urlDemo = "https://demo.service-host.example";
        internal const string urlAuthenticate = "https://demo.service-host.example/api/sessions";
        internal const string urlPluginUpdates = "https://demo.service-host.example/api/plugin_updates";

        

        #region ConstantsFromAssemblyInfo.cs
        internal const string CompanyName = "CalneZa Solutions";
        internal const string ProductName = "CalneZa add-in";
        #endregion

        internal const string OptionsKey     = "Software\\CalneZa\\{0}\\Options";       // {0} = Product name


        /// <summary>
        /// These are static fields rather than constants, so code can change these sizes at run
        /// time.
        /// </summary>
        internal static int LayoutCaptionHeight = 60;
        internal static int LayoutBorderSize = 8;

    }
}
