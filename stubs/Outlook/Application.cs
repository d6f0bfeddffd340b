// Stand-in for Outlook, driven through its interop types; neither can be had here. Its default
// contacts folder holds the saved contact items in memory for as long as the Application lives.
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders
    {
        olFolderContacts = 10
    }

    public enum OlItemType
    {
        olContactItem = 2
    }

    public class Application
    {
        private NameSpace session = new NameSpace();

        public NameSpace Session
        {
            get { return session; }
        }
    }

    public class NameSpace
    {
        private MAPIFolder contacts = new MAPIFolder();

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folder)
        {
            return contacts;
        }
    }

    public class MAPIFolder
    {
        private Items items = new Items();

        public Items Items
        {
            get { return items; }
        }
    }

    /// <summary>
    /// A new item joins the folder when it is saved.
    /// </summary>
    public class Items : IEnumerable
    {
        private List<object> saved = new List<object>();

        public object Add(object type)
        {
            return new ContactItem(this);
        }

        internal void Keep(object item)
        {
            if (!saved.Contains(item)) saved.Add(item);
        }

        public IEnumerator GetEnumerator()
        {
            return saved.GetEnumerator();
        }
    }

    public class ContactItem
    {
        private Items folderItems;

        internal ContactItem(Items folderItems)
        {
            this.folderItems = folderItems;
        }

        public string Title { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string CompanyName { get; set; }
        public string Email1Address { get; set; }
        public string WebPage { get; set; }
        public string BusinessAddressStreet { get; set; }
        public string BusinessAddressPostalCode { get; set; }
        public string BusinessAddressCity { get; set; }
        public string BusinessTelephoneNumber { get; set; }
        public string BusinessFaxNumber { get; set; }

        public void Save()
        {
            folderItems.Keep(this);
        }
    }
}
