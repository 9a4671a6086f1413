// Stand-in for Outlook's interop assembly: the object model members the add-in calls, declared as
// COM interfaces so that the stand-in Outlook hands its objects out as real COM objects.
using System;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlMailRecipientType
    {
        olOriginator = 0,
        olTo = 1,
        olCC = 2,
        olBCC = 3
    }

    /// <summary>
    /// Unlike the real interop assembly, whose interfaces are dual with dispatch IDs and many more
    /// members, these are IUnknown-only, so calls go through vtable slots in the order declared
    /// here.
    /// </summary>
    [ComImport, Guid("00063001-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface _Application
    {
        string Version { get; }
        NameSpace GetNamespace(string Type);
        Explorer ActiveExplorer();
        Inspector ActiveInspector();
    }

    [ComImport, Guid("00063002-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface NameSpace
    {
        Recipient CurrentUser { get; }
    }

    [ComImport, Guid("00063003-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Explorer
    {
        Selection Selection { get; }
    }

    [ComImport, Guid("00063005-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Inspector
    {
        object CurrentItem { get; }
    }

    [ComImport, Guid("00063087-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Selection
    {
        int Count { get; }
        object this[object Index] { get; }
    }

    /// <summary>The stand-in Outlook implements a twin of this interface with ReceivedTime as an OLE date.</summary>
    [ComImport, Guid("00063034-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface MailItem
    {
        string EntryID { get; }
        string Subject { get; }
        string Body { get; }
        string HTMLBody { get; }
        DateTime ReceivedTime { get; }
        string SenderName { get; }
        string SenderEmailAddress { get; }
        string SenderEmailType { get; }
        Recipients Recipients { get; }
        Attachments Attachments { get; }
    }

    [ComImport, Guid("0006303B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Recipients
    {
        int Count { get; }
        Recipient this[object Index] { get; }
    }

    [ComImport, Guid("00063045-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Recipient
    {
        int Type { get; }
        string Address { get; }
        AddressEntry AddressEntry { get; }
    }

    [ComImport, Guid("0006304B-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface AddressEntry
    {
        string Type { get; }
        string Address { get; }
    }

    [ComImport, Guid("0006303C-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Attachments
    {
        int Count { get; }
        Attachment this[object Index] { get; }
    }

    [ComImport, Guid("00063007-0000-0000-C000-000000000046"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface Attachment
    {
        string DisplayName { get; }
    }
}
