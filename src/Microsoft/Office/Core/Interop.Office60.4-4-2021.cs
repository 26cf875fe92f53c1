/*
 * Declares the Office ribbon and Outlook COM interfaces, event delegates and enums this add-in
 * uses. TypeIdentifier lets the runtime treat each one as the same type as its counterpart in the
 * interop assemblies, matched by GUID for interfaces and by scope and name for delegates and
 * enums. Only the members listed here can be reached through these definitions. Each DispId gives
 * the member's dispatch id in the COM type library, so the ids and enum values must match it
 * exactly.
 */
namespace Microsoft.Office.Core
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    
    
    /// <summary>
    /// Passed to ribbon callbacks; Id is the id string of the control that raised the callback.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [GuidAttribute("000C0395-0000-0000-C000-000000000046")]
    public interface IRibbonControl
    {
        
        [DispIdAttribute(1)]
        string Id
        {
            // InternalCall with the Runtime code type means the COM interop layer supplies the
            // body; BStr marshals the COM string to a .NET string.
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispIdAttribute(1)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
    }

    /// <summary>
    /// Office calls GetCustomUI with a ribbon id and reads the returned string as the ribbon XML
    /// for that id.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [GuidAttribute("000C0396-0000-0000-C000-000000000046")]
    public interface IRibbonExtensibility
    {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [return: MarshalAs(UnmanagedType.BStr)]
        [DispIdAttribute(1)]
        string GetCustomUI([In()] [MarshalAs(UnmanagedType.BStr)] string RibbonID);
    }

    /// <summary>
    /// Handed to the ribbon's onLoad callback; Invalidate makes Office query the callbacks of all
    /// the ribbon's controls again.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [GuidAttribute("000C03A7-0000-0000-C000-000000000046")]
    public interface IRibbonUI
    {
        
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispIdAttribute(1)]
        void Invalidate();
    }
}
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.CustomMarshalers;
    
    
    /// <summary>
    /// An Outlook folder, reduced here to five read-only properties.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [GuidAttribute("00063006-0000-0000-C000-000000000046")]
    public interface MAPIFolder
    {
        
        /// <summary>
        /// Tells what kind of item the folder holds by default, for example olAppointmentItem (1)
        /// for a calendar folder.
        /// </summary>
        [DispIdAttribute(12550)]
        OlItemType DefaultItemType
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispIdAttribute(12550)]
            get;
        }
        
        /// <summary>
        /// Identifies the folder within its store, so the same folder can be found again later.
        /// </summary>
        [DispIdAttribute(61470)]
        string EntryID
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispIdAttribute(61470)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        /// <summary>
        /// The folder's item collection; its add and change events use the ItemAdd and ItemChange
        /// delegates below.
        /// </summary>
        [DispIdAttribute(12544)]
        Items Items
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispIdAttribute(12544)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
        
        [DispIdAttribute(64120)]
        string FolderPath
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispIdAttribute(64120)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
        }
        
        [DispIdAttribute(64217)]
        Store Store
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispIdAttribute(64217)]
            [return: MarshalAs(UnmanagedType.Interface)]
            get;
        }
    }
    
    /// <summary>
    /// Raised before an explorer switches folders; NewFolder arrives as IDispatch and must be cast
    /// to MAPIFolder, and setting Cancel to true keeps the current folder.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ExplorerEvents_10_BeforeFolderSwitchEventHandler")]
    public delegate void ExplorerEvents_10_BeforeFolderSwitchEventHandler([In()] [MarshalAs(UnmanagedType.IDispatch)] object NewFolder, [In()] [Out()] ref bool Cancel);
    
    /// <summary>
    /// Item arrives as a plain object, so a handler must cast it, for example to an appointment,
    /// before it can read any fields.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemsEvents_ItemChangeEventHandler")]
    public delegate void ItemsEvents_ItemChangeEventHandler([In()] [MarshalAs(UnmanagedType.IDispatch)] object Item);
    
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.ItemsEvents_ItemAddEventHandler")]
    public delegate void ItemsEvents_ItemAddEventHandler([In()] [MarshalAs(UnmanagedType.IDispatch)] object Item);

    /// <summary>
    /// Raised before an item leaves the folder; MoveTo is the destination, and setting Cancel to
    /// true stops the move.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.MAPIFolderEvents_12_BeforeItemMoveEventHandler")]
    public delegate void MAPIFolderEvents_12_BeforeItemMoveEventHandler([In()] [MarshalAs(UnmanagedType.IDispatch)] object Item, [In()] [MarshalAs(UnmanagedType.Interface)] MAPIFolder MoveTo, [In()] [Out()] ref bool Cancel);
    
    /// <summary>
    /// The numbers come from the type library, so renumbering them would break comparisons with
    /// values Outlook returns.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlViewType")]
    public enum OlViewType
    {
        olTableView = 0,
        olCardView = 1,
        olCalendarView = 2,
        olIconView = 3,
        olTimelineView = 4,
        olBusinessCardView = 5,
        olDailyTaskListView = 6,
        olPeopleView = 7,
    }

    /// <summary>
    /// Values skip from 7 to 11, so code must not treat this as an unbroken range.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlItemType")]
    public enum OlItemType
    {
        olMailItem = 0,
        olAppointmentItem = 1,
        olContactItem = 2,
        olTaskItem = 3,
        olJournalItem = 4,
        olNoteItem = 5,
        olPostItem = 6,
        olDistributionListItem = 7,
        olMobileItemSMS = 11,
        olMobileItemMMS = 12,
    }

    /// <summary>
    /// Address and Type can be both read and set; GetExchangeUser gives the Exchange user details
    /// behind the entry.
    /// </summary>
    [TypeIdentifierAttribute()]
    [ComImport()]
    [GuidAttribute("0006304B-0000-0000-C000-000000000046")]
    public interface AddressEntry
    {
        
        [DispIdAttribute(12291)]
        string Address
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispIdAttribute(12291)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(12291)]
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [DispIdAttribute(12290)]
        string Type
        {
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            [DispIdAttribute(12290)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            [DispIdAttribute(12290)]
            [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
            set;
        }
        
        [MethodImplAttribute(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispIdAttribute(64241)]
        [return: MarshalAs(UnmanagedType.Interface)]
        ExchangeUser GetExchangeUser();
    }
    
    /// <summary>
    /// Free or busy state of an appointment; for example, a value of 2 is olBusy.
    /// </summary>
    [TypeIdentifierAttribute("00062fff-0000-0000-c000-000000000046", "Microsoft.Office.Interop.Outlook.OlBusyStatus")]
    public enum OlBusyStatus
    {
        olFree = 0,
        olTentative = 1,
        olBusy = 2,
        olOutOfOffice = 3,
        olWorkingElsewhere = 4,
    }
}
