/*
 * Wraps Outlook object model and Extended MAPI calls used to read selections, mail items, senders,
 * recipients and attachments. Address lookups go through GetRecipientAddress: Exchange ("EX")
 * entries become SMTP addresses through the late-bound ExchangeUser when the stored Outlook major
 * version is 12 or higher, and otherwise through a MAPI address book lookup assembled by hand in
 * unmanaged memory. Initialize has to run first for the version checks to match the running
 * Outlook; until then 15 is assumed. The enumeration helpers walk 1-based Outlook collections,
 * pass each element to a callback and release its COM reference straight after, so callbacks must
 * not keep those objects.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace CalneZa
{
    class OutlookUtils
    {
        /// <summary>
        /// Used by the version checks in GetRecipientAddress and GetSenderAddress until Initialize
        /// overwrites it.
        /// </summary>
        static int apiVersion = 15;

        internal static int APIVersion
        {
            get { return apiVersion; }
        }
        internal static void Initialize(Outlook._Application olApp)
        {
            // Version parses the dotted version string and only its major number is kept.
            apiVersion = new Version(olApp.Version).Major; // 11, 12, 13, 14, 15
        }

        /// <summary>
        /// Returns the Exchange user's primary SMTP address, or an empty string when entry is null
        /// or GetExchangeUser returns null. Both calls are late-bound through InvokeMember.
        /// </summary>
        internal static string GetSMTPAddressViaOutlookObjectModel(Outlook.AddressEntry entry)
        {
            if (entry != null)
            {
                object exUser = entry.GetType().InvokeMember(
                    "GetExchangeUser",
                    BindingFlags.InvokeMethod,
                    null,
                    entry,
                    new object[] { }
                    );

                if (exUser != null)
                {
                    try
                    {
                        return exUser.GetType().InvokeMember(
                            "PrimarySmtpAddress",
                            BindingFlags.GetProperty,
                            null,
                            exUser,
                            new object[] { }
                            ).ToString();
                    }
                    finally
                    {
                        // Runs even when the property read throws, so the ExchangeUser reference
                        // is not leaked.
                        Marshal.ReleaseComObject(exUser);
                    }
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// MAPI route used by GetRecipientAddress below Outlook version 12. It resolves
        /// exchangeAddress as a display name in the session address book, opens the resolved entry
        /// and returns its first proxy address that begins with "SMTP:", minus that prefix; it
        /// returns an empty string when any step fails or no such proxy exists.
        /// </summary>
        internal static string GetSMTPAddress(string exchangeAddress)
        {
            // NOTE: Outlook 2003
            string result = String.Empty;
            IAddrBook addrBook = GetAddrBook();
            if (addrBook != null)
            {
                try
                {
                    IntPtr pAddress = IntPtr.Zero;
                    // Two 16-byte blocks: an SPropValue (tag, 4 padding bytes, 8-byte value) and
                    // an address list with one entry. The offset arithmetic uses ToInt32, so
                    // pointers are taken to fit in 4 bytes.
                    IntPtr pPropValue = Marshal.AllocHGlobal(16);
                    IntPtr pEntryList = Marshal.AllocHGlobal(16);

                    Marshal.WriteInt32(pPropValue, 0x3001001E /* PR_DISPLAY_NAME_A */);
                    Marshal.WriteInt32(new IntPtr(pPropValue.ToInt32() + 4), 0);
                    pAddress = Marshal.StringToHGlobalAnsi(exchangeAddress);
                    // The 8-byte value slot holds the pointer to the ANSI name string in its low
                    // half.
                    Marshal.WriteInt64(new IntPtr(pPropValue.ToInt32() + 8), pAddress.ToInt32());

                    Marshal.WriteInt32(pEntryList, 1);
                    Marshal.WriteInt32(new IntPtr(pEntryList.ToInt32() + 4), 0);
                    Marshal.WriteInt32(new IntPtr(pEntryList.ToInt32() + 8), 1);
                    // List layout: entry count 1 at offset 0, reserved 0 at 4, property count 1 at
                    // 8, property array pointer at 12.
                    Marshal.WriteInt32(new IntPtr(pEntryList.ToInt32() + 12), pPropValue.ToInt32());

                    try
                    {
                        if (addrBook.ResolveName(
                            0, /* ulUIParam */
                            8 /* ulFlags */,
                            null /* lpszNewEntryTitle */,
                            pEntryList) == (int)MAPIError.SUCCESS
                        )
                        {
                            SPropValue addr = new SPropValue();
                            // After ResolveName the property count and array pointer are read back
                            // from the list, because the resolved entry carries its own property
                            // array.
                            int entryCount = Marshal.ReadInt32(new IntPtr(pEntryList.ToInt32() + 8));
                            IntPtr pProps = new IntPtr(Marshal.ReadInt32(new IntPtr(pEntryList.ToInt32() + 12)));
                            for (int k = 0; k < entryCount; k++)
                            {
                                // Each SPropValue is 16 bytes, so the property at k = 2 starts 32
                                // bytes past pProps.
                                addr = (SPropValue)Marshal.PtrToStructure((IntPtr)(pProps.ToInt32() + (16 * k)), typeof(SPropValue));

                                if (addr.ulPropTag == 0x0FFF0102 /* PR_ENTRYID */)
                                {
                                    IntPtr abEntryId = IntPtr.Zero;
                                    IntPtr lpProps = IntPtr.Zero;

                                    uint entryIdLength = 0;

                                    // A binary value is packed as byte count in the low 32 bits
                                    // and data pointer in the high 32 bits; a Value of
                                    // 0x0000100000000040 gives 64 bytes at address 0x1000.
                                    uint entryCb = (uint)(addr.Value & 0xFFFFFFFF);
                                    IntPtr entryLpb = new IntPtr((int)(addr.Value >> 32));
                                    if (addrBook.OpenEntry(entryCb, entryLpb, IntPtr.Zero, 0, out entryIdLength, out abEntryId) == (uint)MAPIError.SUCCESS)
                                    {
                                        try
                                        {
                                            if (MAPI.HrGetOneProp(abEntryId, PropTag.PR_EMS_AB_PROXY_ADDRESSES, out lpProps) == (int)MAPIError.SUCCESS)
                                            {
                                                SPropValue proxyAddr = (SPropValue)Marshal.PtrToStructure(lpProps, typeof(SPropValue));
                                                // The multi-valued string uses the same packing:
                                                // string count low, pointer to an array of 4-byte
                                                // string pointers high.
                                                int count = (int)(proxyAddr.Value & 0xFFFFFFFF);
                                                IntPtr proxyAddrArray = new IntPtr((int)(proxyAddr.Value >> 32));

                                                for (int j = 0; j < count; j++)
                                                {
                                                    string proxy = Marshal.PtrToStringAnsi(new IntPtr(Marshal.ReadInt32(new IntPtr(proxyAddrArray.ToInt32() + (4 * j)))));
                                                    // Matches only the upper-case prefix at position 0;
                                                    // "SMTP:user@host" yields "user@host" and ends the
                                                    // search.
                                                    if (proxy.IndexOf("SMTP:") == 0)
                                                    {
                                                        result = proxy.Substring(5, proxy.Length - 5);
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                        finally
                                        {
                                            // Frees the property buffer and releases the opened
                                            // entry whether or not a proxy was found.
                                            if (lpProps != IntPtr.Zero)
                                                MAPI.MAPIFreeBuffer(lpProps);
                                            if (abEntryId != IntPtr.Zero)
                                                Marshal.Release(abEntryId);
                                        }
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The unmanaged name string and both blocks are freed whether or not
                        // resolution succeeded.
                        Marshal.FreeHGlobal(pAddress);
                        Marshal.FreeHGlobal(pPropValue);
                        Marshal.FreeHGlobal(pEntryList);
                    }
                }
                finally
                {
                    // The address book from GetAddrBook is owned here and released on every path.
                    Marshal.ReleaseComObject(addrBook);
                }
            }

            return result;
        }
        /// <summary>
        /// Logs on to MAPI and returns the session's address book as an IAddrBook, or null when no
        /// session or address book is obtained; throws ApplicationException if MAPIInitialize
        /// fails. The caller must release the result with ReleaseComObject.
        /// </summary>
        internal static IAddrBook GetAddrBook()
        {
            if (MAPI.MAPIInitialize(IntPtr.Zero) == (int)MAPIError.SUCCESS)
            {
                IntPtr session = IntPtr.Zero;
                MAPI.MAPILogonEx(0, null, null,
                    40u,
                    out session);
                // A second logon with other flags is tried only when the first gives no session.
                if (session == IntPtr.Zero)
                {
                    MAPI.MAPILogonEx(0, null, null,
                        98u,
                        out session);
                }
                if (session != IntPtr.Zero)
                {
                    try
                    {
                        // get IMAPISession interface
                        object oSession = Marshal.GetObjectForIUnknown(session);
                        if (oSession != null)
                        {
                            try
                            {
                                IMAPISession mapiSession = oSession as IMAPISession;
                                if (mapiSession != null)
                                {
                                    IntPtr ab = IntPtr.Zero;
                                    mapiSession.OpenAddressBook(0, IntPtr.Zero, 1u, out ab);
                                    if (ab != IntPtr.Zero)
                                    {
                                        try
                                        {
                                            // GetObjectForIUnknown wraps the pointer in a runtime
                                            // callable wrapper holding its own reference, so
                                            // releasing the raw pointer in finally leaves the
                                            // returned object usable.
                                            object oAB = Marshal.GetObjectForIUnknown(ab);
                                            if (oAB != null)
                                            {
                                                return oAB as IAddrBook;
                                            }
                                        }
                                        finally
                                        {
                                            Marshal.Release(ab);
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                // These finally blocks run after the return value is taken,
                                // releasing the session wrapper and session pointer while the
                                // returned address book keeps its own reference.
                                Marshal.ReleaseComObject(oSession);
                            }
                        }
                    }
                    finally
                    {
                        Marshal.Release(session);
                    }
                }
            }
            else
            {
                throw new ApplicationException("MAPI can not be initialized.");
            }
            return null;
        }
        /// <summary>
        /// Reads an ANSI string property, by tag, from any COM object that supports IMAPIProp.
        /// Returns an empty string for a null object, a failed QueryInterface or a property
        /// HrGetOneProp does not return.
        /// </summary>
        internal static string GetMAPIProp(object oMAPIObject, uint uiPropertyTag)
        {
            if (oMAPIObject == null)
            {
                return ("");
            }

            string result = ("");

            IntPtr ptrPropVal = IntPtr.Zero;
            IntPtr punkMAPIObj = IntPtr.Zero;
            IntPtr lpMAPIProp = IntPtr.Zero;
            try
            {
                MAPI.MAPIInitialize(IntPtr.Zero);
                punkMAPIObj = Marshal.GetIUnknownForObject(oMAPIObject);
                Guid guid = new Guid(IID.IID_IMAPIProp);
                if (Marshal.QueryInterface(punkMAPIObj, ref guid, out lpMAPIProp) != (int)MAPIError.SUCCESS)
                    return ("");

                try
                {
                    MAPI.HrGetOneProp(lpMAPIProp, uiPropertyTag, out ptrPropVal);

                    if (ptrPropVal == IntPtr.Zero)
                        return ("");

                    // The SPropValue value field is treated as a pointer to the ANSI string.
                    result = Marshal.PtrToStringAnsi(
                        new IntPtr(((SPropValue)Marshal.PtrToStructure(ptrPropVal, typeof(SPropValue))).Value));
                }

                catch (Exception ex)
                {
                    throw ex;
                }
            }
            finally
            {
                // Cleanup runs on every return path, freeing the property buffer and releasing
                // both interface pointers.
                if (ptrPropVal != IntPtr.Zero)
                    MAPI.MAPIFreeBuffer(ptrPropVal);
                if (lpMAPIProp != IntPtr.Zero)
                    Marshal.Release(lpMAPIProp);
                if (punkMAPIObj != IntPtr.Zero)
                    Marshal.Release(punkMAPIObj);
            }
            return result;
        }
        /// <summary>
        /// Returns the number of selected items, or 0 when there is no selection or reading it
        /// throws.
        /// </summary>
        internal static int GetSelectionCount(Outlook.Explorer explorer)
        {
            int result = 0;
            try
            {
                Outlook.Selection selection = explorer.Selection;
                if (selection != null)
                {
                    result = selection.Count;
                    Marshal.ReleaseComObject(selection);
                }
            }
            catch (System.Exception)
            {
            }
            return result;
        }
        /// <summary>
        /// Calls getItem for each selected mail item, in 1-based Outlook order, while it returns
        /// true. stop keeps the last answer, so a non-mail item is skipped and the walk goes on.
        /// </summary>
        internal static void GetExplorerItem(Outlook.Explorer explorer, Func<Outlook.MailItem, bool> getItem)
        {
            Outlook.Selection selection = explorer.Selection;
            if (selection != null)
            {
                int selectionCount = selection.Count;
                if (selectionCount > 0)
                {
                    bool stop = false;
                    for (int k = 1; k <= selectionCount; k++)
                    {
                        object obj = selection[k];
                        if (obj != null)
                        {
                            Outlook.MailItem item = obj as Outlook.MailItem;
                            if (item != null)
                            {
                                if (getItem != null)
                                {
                                    stop = !getItem(item);
                                }
                            }
                            // Non-mail items are released too; the callback's item is this same
                            // object, so the callback must not keep it.
                            Marshal.ReleaseComObject(obj);
                        }
                        if (stop)
                        {
                            break;
                        }
                    }
                }
                Marshal.ReleaseComObject(selection);
            }
        }
        /// <summary>
        /// Calls getItem only when the inspector's current item is a mail item, then releases it,
        /// so the callback must not keep it.
        /// </summary>
        internal static void GetInspectorItem(Outlook.Inspector inspector, Action<Outlook.MailItem> getItem)
        {
            object obj = inspector.CurrentItem;
            if (obj != null)
            {
                Outlook.MailItem item = obj as Outlook.MailItem;
                if (item != null)
                {
                    if (getItem != null)
                    {
                        getItem(item);
                    }
                }
                Marshal.ReleaseComObject(obj);
            }
        }

        /// <summary>
        /// Resolves the signed-in user's address through the MAPI namespace's CurrentUser; returns
        /// an empty string when either object is missing.
        /// </summary>
        internal static string GetCurrentUserAddress(Outlook._Application olApp)
        {
            string result = String.Empty;
            Outlook.NameSpace session = olApp.GetNamespace("MAPI");
            if (session != null)
            {
                Outlook.Recipient recipient = session.CurrentUser;
                if (recipient != null)
                {
                    result = GetRecipientAddress(recipient);
                    Marshal.ReleaseComObject(recipient);
                }
                Marshal.ReleaseComObject(session);
            }
            return result;
        }
        /// <summary>
        /// Starts from recipient.Address and replaces it with the AddressEntry result whenever an
        /// entry exists, even when that lookup gives an empty string.
        /// </summary>
        internal static string GetRecipientAddress(Outlook.Recipient recipient)
        {
            string result = recipient.Address;
            Outlook.AddressEntry entry = recipient.AddressEntry;
            if (entry != null)
            {
                result = GetRecipientAddress(entry);
                Marshal.ReleaseComObject(entry);
            }
            return result;
        }
        internal static string GetRecipientAddress(Outlook.AddressEntry addressEntry)
        {
            // Only Exchange entries ("EX") are translated; other types return Address unchanged.
            if (addressEntry.Type == "EX")
            {
                // NOTE: hook into Outlook object model for proper calculations
                if (APIVersion >= 12)
                {
                    return GetSMTPAddressViaOutlookObjectModel(addressEntry);
                }

                return GetSMTPAddress(addressEntry.Address);
            }

            return addressEntry.Address;
        }

        /// <summary>
        /// Takes SenderEmailAddress, ignoring errors while reading it, and from Outlook 14 on
        /// replaces it with the address resolved from the late-bound Sender property when that is
        /// an AddressEntry. The result can be null; exceptions from the Sender call are not caught.
        /// </summary>
        internal static string GetSenderAddress(Outlook.MailItem item)
        {
            string result = null;

            try
            {
                result = item.SenderEmailAddress;
                string senderType = item.SenderEmailType;
            }
            catch (System.Exception)
            {
            }

            if (APIVersion >= 14)
            {
                object sender = item.GetType().InvokeMember(
                    "Sender",
                    BindingFlags.Instance | BindingFlags.GetProperty,
                    null,
                    item,
                    null
                );
                if (sender != null)
                {
                    Outlook.AddressEntry entry = sender as Outlook.AddressEntry;
                    if (entry != null)
                    {
                        result = GetRecipientAddress(entry);
                        Marshal.ReleaseComObject(entry);
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Returns SenderName, or an empty string when it is null or reading it throws.
        /// </summary>
        internal static string GetSenderName(Outlook.MailItem item)
        {
            string result = null;
            try
            {
                result = item.SenderName;
            }
            catch (System.Exception)
            {
            }

            if (result != null)
            {
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Calls getAttachment for each attachment in 1-based order until it returns false;
        /// getAttachment is called without a null check. Count is read again on every pass, and a
        /// null element keeps the previous stop value.
        /// </summary>
        internal static void EnumAttachments(Outlook.MailItem item, Func<Outlook.Attachment, bool> getAttachment)
        {
            Outlook.Attachments attachments = item.Attachments;
            if (attachments != null)
            {
                bool stop = false;
                for (int k = 1; k <= attachments.Count; k++)
                {
                    Outlook.Attachment att = attachments[k];
                    if (att != null)
                    {
                        stop = !getAttachment(att);
                        Marshal.ReleaseComObject(att);
                    }
                    if (stop)
                    {
                        break;
                    }
                }
                Marshal.ReleaseComObject(attachments);
            }
        }

        /// <summary>
        /// Same walk as EnumAttachments over the item's recipients, releasing each one after
        /// getRecipient returns.
        /// </summary>
        internal static void EnumRecipients(Outlook.MailItem item, Func<Outlook.Recipient, bool> getRecipient)
        {
            Outlook.Recipients recipients = item.Recipients;
            if (recipients != null)
            {
                bool stop = false;
                for (int k = 1; k <= recipients.Count; k++)
                {
                    Outlook.Recipient rec = recipients[k];
                    if (rec != null)
                    {
                        stop = !getRecipient(rec);
                        Marshal.ReleaseComObject(rec);
                    }
                    if (stop)
                    {
                        break;
                    }
                }
                Marshal.ReleaseComObject(recipients);
            }
        }
    }
}
