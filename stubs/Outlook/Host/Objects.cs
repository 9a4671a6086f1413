// Stand-in for Outlook's object model: the mailbox file's contents, handed to the add-in as COM objects.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using Newtonsoft.Json;

namespace OutlookHost
{
    /// <summary>A mailbox file: the current user, the Outlook version and the messages.</summary>
    public class Mailbox
    {
        public string Version;
        public Entry User;
        public List<Message> Messages = new List<Message>();

        public static Mailbox Load(string path)
        {
            return JsonConvert.DeserializeObject<Mailbox>(File.ReadAllText(path));
        }
    }

    /// <summary>A name (may be empty), an address and its type (SMTP, EX).</summary>
    public class Entry
    {
        public string Name, Address, Type;
    }

    /// <summary>A mail message, or with Kind "report" a delivery report, which is no MailItem.</summary>
    public class Message
    {
        public string Kind, EntryID, Subject, Body, HtmlBody;
        public Entry From;
        public DateTime Received;
        public List<Entry> To = new List<Entry>(), Cc = new List<Entry>(), Bcc = new List<Entry>();
        public List<string> Attachments = new List<string>();
    }

    /// <summary>Hands a managed object out as a real COM object (a new one on every call).</summary>
    public static class Com
    {
        [DllImport("comwrap")]
        static extern IntPtr comwrap_create(IntPtr unk);

        public static T Wrap<T>(object impl) where T : class
        {
            IntPtr w = comwrap_create(Marshal.GetIUnknownForObject(impl));
            try { return (T)Marshal.GetObjectForIUnknown(w); }
            finally { Marshal.Release(w); }
        }

        /// <summary>A message as Outlook hands out an item: a MailItem, or an item of another class.</summary>
        public static object Item(Message m)
        {
            // Only delivery reports come out as a non-mail item here; Outlook also hands out
            // meeting, task and other item classes, which this stub never produces.
            return m.Kind == "report" ? Wrap<object>(new ReportItemImpl()) : Wrap<MailItem>(new MailItemImpl(m));
        }
    }

    /// <summary>MailItem as implemented: same Guid and member order, ReceivedTime as an OLE date.</summary>
    [ComImport, Guid("00063034-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface MailItemOle
    {
        string EntryID { get; }
        string Subject { get; }
        string Body { get; }
        string HTMLBody { get; }
        double ReceivedTime { get; }
        string SenderName { get; }
        string SenderEmailAddress { get; }
        string SenderEmailType { get; }
        Recipients Recipients { get; }
        Attachments Attachments { get; }
    }

    public class ApplicationImpl : _Application
    {
        readonly ExplorerWindow window;
        public ApplicationImpl(ExplorerWindow window) { this.window = window; }
        public string Version { get { return window.Version; } }

        public NameSpace GetNamespace(string type)
        {
            return type == "MAPI" ? Com.Wrap<NameSpace>(new NameSpaceImpl(window.Mailbox.User)) : null;
        }

        public Explorer ActiveExplorer() { return Com.Wrap<Explorer>(new ExplorerImpl(window)); }

        public Inspector ActiveInspector()
        {
            var w = window.ActiveInspector;
            return w == null ? null : Com.Wrap<Inspector>(new InspectorImpl(w.Message));
        }
    }

    public class NameSpaceImpl : NameSpace
    {
        readonly Entry user;
        public NameSpaceImpl(Entry user) { this.user = user; }
        public Recipient CurrentUser { get { return Com.Wrap<Recipient>(new RecipientImpl(user, 0)); } }
    }

    public class ExplorerImpl : Explorer
    {
        readonly ExplorerWindow window;
        public ExplorerImpl(ExplorerWindow window) { this.window = window; }
        public Selection Selection { get { return Com.Wrap<Selection>(new SelectionImpl(window.SelectedMessages())); } }
    }

    public class InspectorImpl : Inspector
    {
        readonly Message message;
        public InspectorImpl(Message message) { this.message = message; }
        public object CurrentItem { get { return Com.Item(message); } }
    }

    public class SelectionImpl : Selection
    {
        readonly List<Message> messages;
        public SelectionImpl(List<Message> messages) { this.messages = messages; }
        public int Count { get { return messages.Count; } }
        public object this[object index] { get { return Com.Item(messages[Convert.ToInt32(index) - 1]); } }
    }

    public class MailItemImpl : MailItemOle
    {
        readonly Message m;
        public MailItemImpl(Message m) { this.m = m; }
        public string EntryID { get { return m.EntryID; } }
        public string Subject { get { return m.Subject; } }
        public string Body { get { return m.Body; } }
        public string HTMLBody { get { return m.HtmlBody; } }
        public double ReceivedTime { get { return m.Received.ToOADate(); } }
        public string SenderName { get { return m.From.Name; } }
        public string SenderEmailAddress { get { return m.From.Address; } }
        public string SenderEmailType { get { return m.From.Type; } }
        public Recipients Recipients { get { return Com.Wrap<Recipients>(new RecipientsImpl(m)); } }
        public Attachments Attachments { get { return Com.Wrap<Attachments>(new AttachmentsImpl(m.Attachments)); } }
    }

    /// <summary>A report item: none of the add-in's interfaces.</summary>
    public class ReportItemImpl { }

    /// <summary>To, CC and BCC recipients in that order, with Type 1, 2 and 3.</summary>
    public class RecipientsImpl : Recipients
    {
        readonly List<Entry> entries = new List<Entry>();
        readonly List<int> types = new List<int>();

        public RecipientsImpl(Message m)
        {
            Add(m.To, OlMailRecipientType.olTo);
            Add(m.Cc, OlMailRecipientType.olCC);
            Add(m.Bcc, OlMailRecipientType.olBCC);
        }

        void Add(List<Entry> list, OlMailRecipientType type)
        {
            entries.AddRange(list);
            list.ForEach(e => types.Add((int)type));
        }

        public int Count { get { return entries.Count; } }

        public Recipient this[object index]
        {
            get
            {
                // Only a number works here, since a recipient's name makes Convert.ToInt32 throw
                // FormatException; Outlook's Recipients.Item also accepts a name and finds the
                // recipient by it.
                int i = Convert.ToInt32(index) - 1;
                return Com.Wrap<Recipient>(new RecipientImpl(entries[i], types[i]));
            }
        }
    }

    public class RecipientImpl : Recipient
    {
        readonly Entry e;
        readonly int type;
        public RecipientImpl(Entry e, int type) { this.e = e; this.type = type; }
        public int Type { get { return type; } }
        public string Address { get { return e.Address; } }
        public AddressEntry AddressEntry { get { return Com.Wrap<AddressEntry>(new AddressEntryImpl(e)); } }
    }

    public class AddressEntryImpl : AddressEntry
    {
        readonly Entry e;
        public AddressEntryImpl(Entry e) { this.e = e; }
        public string Type { get { return e.Type; } }
        public string Address { get { return e.Address; } }
    }

    public class AttachmentsImpl : Attachments
    {
        readonly List<string> names;
        public AttachmentsImpl(List<string> names) { this.names = names; }
        public int Count { get { return names.Count; } }
        public Attachment this[object index] { get { return Com.Wrap<Attachment>(new AttachmentImpl(names[Convert.ToInt32(index) - 1])); } }
    }

    public class AttachmentImpl : Attachment
    {
        readonly string name;
        public AttachmentImpl(string name) { this.name = name; }
        public string DisplayName { get { return name; } }
    }
}
