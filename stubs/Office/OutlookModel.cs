// Stand-in for Outlook's object model (Microsoft.Office.Interop.Outlook). Outlook cannot be had
// here, so these classes keep the mailbox in memory: three folders (Calendar, Inbox, Deleted
// Items), their items, the accounts, the explorer's selection and view, and the open inspector.
// Only the members the add-in calls are declared, plus a few for the host program and tests,
// which cannot name the interop file's types (MAPIFolder, AddressEntry, the Ol* enums, the event
// delegates) and use Folder, Items, Account and friends instead.
//
// Collections are guarded by one lock per Application (the add-in calls in from timer threads).
// Events are raised outside the lock, on the calling thread, the way Outlook raises them through
// COM: each handler is called on its own, an exception it throws is written to Console.Error and
// does not reach the caller, and a Cancel it set before throwing stands.
namespace Microsoft.Office.Interop.Outlook
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public enum OlDefaultFolders
    {
        olFolderDeletedItems = 3,
        olFolderInbox = 6,
        olFolderCalendar = 9,
    }

    public interface Store
    {
    }

    public interface MAPIFolderEvents_12_Event
    {
        event MAPIFolderEvents_12_BeforeItemMoveEventHandler BeforeItemMove;
    }

    public interface ItemsEvents_Event
    {
        event ItemsEvents_ItemAddEventHandler ItemAdd;
        event ItemsEvents_ItemChangeEventHandler ItemChange;
    }

    public interface View
    {
        OlViewType ViewType { get; }
    }

    public class Application
    {
        internal readonly object Sync = new object();
        private readonly Explorer explorer;
        private Inspector inspector;

        /// <summary>A session with an empty Calendar, Inbox and Deleted Items and no accounts.</summary>
        public Application()
        {
            Session = new NameSpace(this);
            explorer = new Explorer(this);
        }

        public NameSpace Session { get; }

        /// <summary>Raised (on the thread that called Display, Delete or CloseInspector) when
        /// the active inspector opens, changes or closes.</summary>
        public event EventHandler InspectorChanged;

        public Explorer ActiveExplorer()
        {
            return explorer;
        }

        /// <summary>The open item's window, or null when no item is open (as in Outlook).</summary>
        public Inspector ActiveInspector()
        {
            lock (Sync)
                return inspector;
        }

        public void CloseInspector()
        {
            CloseInspectorOf(null);
        }

        internal void OpenInspector(object item)
        {
            lock (Sync)
                inspector = new Inspector(item);
            InspectorChanged?.Invoke(this, EventArgs.Empty);
        }

        // Closes the inspector when it shows the item (any open inspector when item is null).
        internal void CloseInspectorOf(object item)
        {
            lock (Sync)
            {
                if (inspector == null || (item != null && inspector.CurrentItem != item))
                    return;
                inspector = null;
            }
            InspectorChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    public class NameSpace
    {
        internal NameSpace(Application application)
        {
            Accounts = new Accounts(application);
            Calendar = new Folder(application, "Calendar", OlItemType.olAppointmentItem);
            Inbox = new Folder(application, "Inbox", OlItemType.olMailItem);
            DeletedItems = new Folder(application, "Deleted Items", OlItemType.olMailItem);
        }

        public Accounts Accounts { get; }
        public Folder Calendar { get; }
        public Folder Inbox { get; }
        public Folder DeletedItems { get; }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType)
        {
            switch (FolderType)
            {
                case OlDefaultFolders.olFolderCalendar:
                    return Calendar;
                case OlDefaultFolders.olFolderInbox:
                    return Inbox;
                case OlDefaultFolders.olFolderDeletedItems:
                    return DeletedItems;
                default:
                    throw new ArgumentOutOfRangeException(nameof(FolderType), FolderType, "No such default folder.");
            }
        }
    }

    public class Accounts : IEnumerable
    {
        private readonly Application application;
        private readonly List<Account> accounts = new List<Account>();

        internal Accounts(Application application)
        {
            this.application = application;
        }

        public int Count
        {
            get { lock (application.Sync) return accounts.Count; }
        }

        public void Add(Account account)
        {
            if (account == null)
                throw new ArgumentNullException(nameof(account));
            lock (application.Sync)
                accounts.Add(account);
        }

        public IEnumerator GetEnumerator()
        {
            lock (application.Sync)
                return accounts.ToArray().GetEnumerator();
        }
    }

    public class Account
    {
        /// <summary>An SMTP (POP/IMAP) account: its current user's address entry is of type
        /// "SMTP" with this address.</summary>
        public Account(string smtpAddress, string userName)
            : this(smtpAddress, userName, new Recipient(new AddressEntryItem("SMTP", smtpAddress, null)))
        {
        }

        private Account(string smtpAddress, string userName, Recipient currentUser)
        {
            SmtpAddress = smtpAddress;
            UserName = userName;
            CurrentUser = currentUser;
        }

        /// <summary>An Exchange account: SmtpAddress and UserName are empty, its current user's
        /// address entry is of type "EX" and GetExchangeUser() gives the primary SMTP address.</summary>
        public static Account Exchange(string primarySmtpAddress)
        {
            string alias = (primarySmtpAddress ?? "").Split('@')[0];
            var entry = new AddressEntryItem("EX", "/o=ExchangeLabs/ou=Exchange Administrative Group/cn=Recipients/cn=" + alias,
                new ExchangeUser(primarySmtpAddress));
            return new Account("", "", new Recipient(entry));
        }

        public string SmtpAddress { get; }
        public string UserName { get; }
        public Recipient CurrentUser { get; }
    }

    public class Recipient
    {
        internal Recipient(AddressEntry addressEntry)
        {
            AddressEntry = addressEntry;
        }

        public AddressEntry AddressEntry { get; }
    }

    internal sealed class AddressEntryItem : AddressEntry
    {
        private readonly ExchangeUser exchangeUser;

        internal AddressEntryItem(string type, string address, ExchangeUser exchangeUser)
        {
            Type = type;
            Address = address;
            this.exchangeUser = exchangeUser;
        }

        public string Address { get; set; }
        public string Type { get; set; }

        /// <summary>Null unless the entry is an Exchange user, as in Outlook.</summary>
        public ExchangeUser GetExchangeUser()
        {
            return exchangeUser;
        }
    }

    public class ExchangeUser
    {
        internal ExchangeUser(string primarySmtpAddress)
        {
            PrimarySmtpAddress = primarySmtpAddress;
        }

        public string PrimarySmtpAddress { get; }
    }

    public class Folder : MAPIFolder, MAPIFolderEvents_12_Event
    {
        internal readonly Application Application;
        internal readonly List<object> Contents = new List<object>();

        internal Folder(Application application, string name, OlItemType defaultItemType)
        {
            Application = application;
            Name = name;
            DefaultItemType = defaultItemType;
            EntryID = "00000000" + Guid.NewGuid().ToString("N").ToUpperInvariant();
            Items = new Items(this);
        }

        public string Name { get; }
        public string EntryID { get; }
        public OlItemType DefaultItemType { get; }

        /// <summary>The same Items object on every call (Outlook makes a new one each time).</summary>
        public Items Items { get; }
        public string FolderPath => "\\\\Mailbox\\" + Name;
        public Store Store => null;

        public event MAPIFolderEvents_12_BeforeItemMoveEventHandler BeforeItemMove;

        /// <summary>For the host: raised after an item was added to, changed in or removed from
        /// this folder, after the Outlook events, on the thread that made the change.</summary>
        public event EventHandler Changed;

        // Returns true when a handler cancelled the move.
        internal bool RaiseBeforeItemMove(object item, MAPIFolder moveTo)
        {
            bool cancel = false;
            ComEventDispatch.Raise(BeforeItemMove, "BeforeItemMove", handler => handler(item, moveTo, ref cancel));
            return cancel;
        }

        internal void RaiseChanged()
        {
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class Items : ItemsEvents_Event, IEnumerable
    {
        private readonly Folder folder;

        internal Items(Folder folder)
        {
            this.folder = folder;
        }

        public int Count
        {
            get { lock (folder.Application.Sync) return folder.Contents.Count; }
        }

        public event ItemsEvents_ItemAddEventHandler ItemAdd;
        public event ItemsEvents_ItemChangeEventHandler ItemChange;

        /// <summary>A snapshot of the folder's items at the time of the call.</summary>
        public IEnumerator GetEnumerator()
        {
            lock (folder.Application.Sync)
                return folder.Contents.ToArray().GetEnumerator();
        }

        /// <summary>A new, unsaved AppointmentItem (olAppointmentItem) or MailItem (olMailItem);
        /// with no Type, the folder's default item type. It joins the folder on its first Save().</summary>
        public object Add(object Type = null)
        {
            OlItemType itemType = Type == null || Type is System.Reflection.Missing
                ? folder.DefaultItemType
                : (OlItemType)Convert.ToInt32(Type);
            switch (itemType)
            {
                case OlItemType.olAppointmentItem:
                    return new AppointmentItem(folder);
                case OlItemType.olMailItem:
                    return new MailItem(folder);
                default:
                    throw new ArgumentException("This stand-in makes only appointments and mails.", nameof(Type));
            }
        }

        internal void RaiseItemAdd(object item)
        {
            ComEventDispatch.Raise(ItemAdd, "ItemAdd", handler => handler(item));
        }

        internal void RaiseItemChange(object item)
        {
            ComEventDispatch.Raise(ItemChange, "ItemChange", handler => handler(item));
        }
    }

    public class AppointmentItem
    {
        private readonly OutlookItemCore core;

        internal AppointmentItem(Folder folder)
        {
            core = new OutlookItemCore(this, folder);
            // Outlook proposes the next half hour, busy.
            DateTime now = DateTime.Now;
            Start = now.Date.AddMinutes((Math.Floor(now.TimeOfDay.TotalMinutes / 30) + 1) * 30);
            End = Start.AddMinutes(30);
            BusyStatus = OlBusyStatus.olBusy;
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public string Location { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool AllDayEvent { get; set; }
        public string Categories { get; set; }
        public string BillingInformation { get; set; }
        public OlBusyStatus BusyStatus { get; set; }

        /// <summary>The folder the item is in (or will join on its first Save), as a Folder.</summary>
        public object Parent => core.Folder;

        public void Save()
        {
            core.Save();
        }

        public void Delete()
        {
            core.Delete();
        }

        public void Display(object Modal = null)
        {
            core.Display();
        }
    }

    public class MailItem
    {
        private readonly OutlookItemCore core;

        internal MailItem(Folder folder)
        {
            core = new OutlookItemCore(this, folder);
        }

        public string Subject { get; set; }
        public string Body { get; set; }
        public string To { get; set; }

        /// <summary>The folder the item is in (or will join on its first Save), as a Folder.</summary>
        public object Parent => core.Folder;

        public void Save()
        {
            core.Save();
        }

        public void Display(object Modal = null)
        {
            core.Display();
        }
    }

    public class Explorer
    {
        internal Explorer(Application application)
        {
            Selection = new Selection(application);
            CurrentView = new CalendarView();
        }

        public Selection Selection { get; }

        /// <summary>Always a CalendarView.</summary>
        public object CurrentView { get; }
    }

    public class Selection : IEnumerable
    {
        private readonly Application application;
        private readonly List<object> items = new List<object>();

        internal Selection(Application application)
        {
            this.application = application;
        }

        public int Count
        {
            get { lock (application.Sync) return items.Count; }
        }

        /// <summary>1-based, as in Outlook.</summary>
        public object this[object Index]
        {
            get
            {
                int index = Convert.ToInt32(Index);
                lock (application.Sync)
                {
                    if (index < 1 || index > items.Count)
                        throw new ArgumentOutOfRangeException(nameof(Index), index, "Array index out of bounds.");
                    return items[index - 1];
                }
            }
        }

        /// <summary>For the host: replaces the selection.</summary>
        public void Set(params object[] selected)
        {
            lock (application.Sync)
            {
                items.Clear();
                if (selected != null)
                    items.AddRange(selected);
            }
        }

        public void Clear()
        {
            Set();
        }

        public IEnumerator GetEnumerator()
        {
            lock (application.Sync)
                return items.ToArray().GetEnumerator();
        }

        internal void Remove(object item)
        {
            lock (application.Sync)
                items.Remove(item);
        }
    }

    public class CalendarView : View
    {
        internal CalendarView()
        {
            SelectedStartTime = DateTime.Today.AddHours(9);
            SelectedEndTime = SelectedStartTime.AddMinutes(30);
        }

        public OlViewType ViewType => OlViewType.olCalendarView;

        /// <summary>Settable here so that the host can select a time range.</summary>
        public DateTime SelectedStartTime { get; set; }
        public DateTime SelectedEndTime { get; set; }
    }

    public class Inspector
    {
        internal Inspector(object currentItem)
        {
            CurrentItem = currentItem;
        }

        public object CurrentItem { get; }
    }

    // Where an item lives and what Save, Delete and Display do, shared by both item kinds.
    internal sealed class OutlookItemCore
    {
        private enum State { New, Stored, Removed }

        private readonly object item;
        private readonly Application application;
        private Folder folder;
        private State state = State.New;

        internal OutlookItemCore(object item, Folder folder)
        {
            this.item = item;
            this.folder = folder;
            application = folder.Application;
        }

        internal Folder Folder
        {
            get { lock (application.Sync) return folder; }
        }

        internal void Save()
        {
            Folder target;
            bool added;
            lock (application.Sync)
            {
                ThrowIfRemoved();
                target = folder;
                added = state == State.New;
                if (added)
                {
                    folder.Contents.Add(item);
                    state = State.Stored;
                }
            }
            if (added)
                target.Items.RaiseItemAdd(item);
            else
                target.Items.RaiseItemChange(item);
            target.RaiseChanged();
        }

        // Moves the item to Deleted Items, or removes it for good when it is already there,
        // unless a BeforeItemMove handler cancels.
        internal void Delete()
        {
            Folder from;
            Folder deletedItems = application.Session.DeletedItems;
            lock (application.Sync)
            {
                ThrowIfRemoved();
                if (state == State.New)
                {
                    state = State.Removed;
                    return;
                }
                from = folder;
            }
            Folder moveTo = from == deletedItems ? null : deletedItems;
            if (from.RaiseBeforeItemMove(item, moveTo))
                return;
            lock (application.Sync)
            {
                if (state != State.Stored || folder != from)
                    return;
                from.Contents.Remove(item);
                if (moveTo != null)
                {
                    moveTo.Contents.Add(item);
                    folder = moveTo;
                }
                else
                {
                    state = State.Removed;
                }
            }
            application.ActiveExplorer().Selection.Remove(item);
            application.CloseInspectorOf(item);
            if (moveTo != null)
                moveTo.Items.RaiseItemAdd(item);
            from.RaiseChanged();
            moveTo?.RaiseChanged();
        }

        internal void Display()
        {
            lock (application.Sync)
                ThrowIfRemoved();
            application.OpenInspector(item);
        }

        private void ThrowIfRemoved()
        {
            if (state == State.Removed)
                throw new InvalidOperationException("The item has been moved or deleted.");
        }
    }

    internal static class ComEventDispatch
    {
        // Each handler is called on its own, as through COM; a handler's exception is reported and
        // the caller never sees it, and a cancel set before it stands.
        internal static void Raise<T>(T handlers, string eventName, Action<T> call) where T : Delegate
        {
            if (handlers == null)
                return;
            foreach (T handler in handlers.GetInvocationList())
            {
                try
                {
                    call(handler);
                }
                catch (Exception e)
                {
                    Report(eventName, e);
                }
            }
        }

        private static void Report(string eventName, Exception e)
        {
            Console.Error.WriteLine("Outlook stand-in: an event handler (" + eventName + ") threw " + e.GetType().Name + ": " + e.Message.Split('\n')[0]);
        }
    }
}
