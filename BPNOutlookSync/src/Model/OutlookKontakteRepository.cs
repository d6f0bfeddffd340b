using Microsoft.Office.Interop.Outlook;

namespace BPNOutlookSync.Model
{
    /// <summary>
    /// Writes addresses into Outlook's default contacts folder.
    /// </summary>
    public class OutlookKontakteRepository
    {
        public OutlookKontakteRepository(SyncConfiguration conf, Microsoft.Office.Interop.Outlook.Application app)
        {
            this.outlookApp = app;
            this.conf = conf;
        }

        /// <summary>
        /// Updates the contact with the same first name, last name and company, or creates one,
        /// so that syncing an address again adds no second contact.
        /// </summary>
        public void CreateOrUpdateContact(OutlookKontaktDto dto)
        {
            MAPIFolder folder = outlookApp.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts);
            ContactItem contact = FindContact(folder, dto);
            if (contact == null) contact = (ContactItem)folder.Items.Add(OlItemType.olContactItem);

            contact.Title = dto.Title;
            contact.FirstName = dto.FirstName;
            contact.LastName = dto.LastName;
            contact.CompanyName = dto.Company;
            contact.Email1Address = dto.EmailAddress;
            contact.WebPage = dto.WebPage;
            contact.BusinessAddressStreet = dto.Street;
            contact.BusinessAddressPostalCode = dto.PostalCode;
            contact.BusinessAddressCity = dto.City;
            contact.BusinessTelephoneNumber = dto.TelephoneNumber;
            contact.BusinessFaxNumber = dto.FaxNumber;
            contact.Save();
        }

        protected ContactItem FindContact(MAPIFolder folder, OutlookKontaktDto dto)
        {
            foreach (object item in folder.Items)
            {
                ContactItem contact = item as ContactItem;
                if (contact != null && SameText(contact.FirstName, dto.FirstName)
                    && SameText(contact.LastName, dto.LastName) && SameText(contact.CompanyName, dto.Company))
                    return contact;
            }
            return null;
        }

        /// <summary>
        /// A field the dto leaves null matches a contact's empty one.
        /// </summary>
        private bool SameText(string a, string b)
        {
            return (a ?? string.Empty) == (b ?? string.Empty);
        }

        private Microsoft.Office.Interop.Outlook.Application outlookApp;

        private SyncConfiguration conf;
    }
}
