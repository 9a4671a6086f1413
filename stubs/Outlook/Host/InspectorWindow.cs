// Stand-in for Outlook's message window: the add-ins' read-message buttons, the headers and the plain body.
using System.Linq;
using System.Windows.Forms;
using AddinExpress.MSO;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
    public class InspectorWindow : Form
    {
        public InspectorWindow(ExplorerWindow explorer, Message message)
        {
            Message = message;
            Text = (string.IsNullOrEmpty(message.Subject) ? "(no subject)" : message.Subject) + " - Message";
            Width = 620;
            Height = 420;
            StartPosition = FormStartPosition.Manual;
            Location = new System.Drawing.Point(explorer.Left + 40, explorer.Top + 100);

            // Only the plain Body is shown, even when the message has an HtmlBody; Outlook would
            // render the HTML version.
            Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, Text = message.Body });
            Controls.Add(new Label
            {
                Dock = DockStyle.Top,
                AutoSize = true,
                Padding = new Padding(6),
                Text = "From: " + message.From.Name + " <" + message.From.Address + ">\nTo: " + List(message.To)
                    + "\nCc: " + List(message.Cc) + "\nBcc: " + List(message.Bcc) + "\nSubject: " + message.Subject
                    + "\nReceived: " + message.Received.ToString("yyyy-MM-dd HH:mm")
                    + "\nAttachments: " + string.Join(", ", message.Attachments)
            });
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true };
            AddinHost.AddButtons(buttons, explorer.Modules, explorer.MajorVersion >= 12, ADXRibbons.OutlookMailRead,
                typeof(ADXOlInspectorCommandBar), () => Com.Wrap<Inspector>(new InspectorImpl(message)));
            Controls.Add(buttons);
        }

        public Message Message { get; private set; }

        static string List(System.Collections.Generic.List<Entry> entries)
        {
            return string.Join("; ", entries.Select(e => e.Address));
        }
    }
}
