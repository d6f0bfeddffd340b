/*
 * Holds one contact's title, name, company, e-mail, web page, street address, and phone and fax
 * numbers as independent string properties, each backed by its own private field. The repository
 * builds one for each accepted address row through the DTO factory. The class itself does no
 * checking, so any property left unset stays null.
 */
namespace BPNOutlookSync.Model
{
    public class OutlookKontaktDto
    {
        public string Title
        {
            get { return m_Title; }
            set { m_Title = value; }
        }

        public string FirstName
        {
            get { return m_FirstName; }
            set { m_FirstName = value; }
        }

        public string LastName
        {
            get { return m_LastName; }
            set { m_LastName = value; }
        }

        public string Company
        {
            get { return m_Company; }
            set { m_Company = value; }
        }

        public string EmailAddress
        {
            get { return m_EmailAddress; }
            set { m_EmailAddress = value; }
        }

        public string WebPage
        {
            get { return m_WebPage; }
            set { m_WebPage = value; }
        }

        /// <summary>
        /// Street, PostalCode and City are stored separately rather than as one formatted address
        /// line.
        /// </summary>
        public string Street
        {
            get { return m_Street; }
            set { m_Street = value; }
        }

        public string PostalCode
        {
            get { return m_PostalCode; }
            set { m_PostalCode = value; }
        }

        public string City
        {
            get { return m_City; }
            set { m_City = value; }
        }

        /// <summary>
        /// Fax and telephone numbers are held as plain text, with no parsing or normalising here.
        /// </summary>
        public string FaxNumber
        {
            get { return m_FaxNumber; }
            set { m_FaxNumber = value; }
        }

        public string TelephoneNumber
        {
            get { return m_TelephoneNumber; }
            set { m_TelephoneNumber = value; }
        }

        private string m_Title;

        private string m_FirstName;

        private string m_LastName;

        private string m_Company;

        private string m_EmailAddress;

        private string m_WebPage;

        private string m_Street;

        private string m_PostalCode;

        private string m_City;

        private string m_FaxNumber;

        private string m_TelephoneNumber;
    }
}
