/*
 * Wizard page that collects the Büro Plus Next username, password, firm and mandant, allowing Next
 * only while all four text boxes are filled. Validation runs once when the page starts and again
 * whenever TextFieldChanged fires.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BPNOutlookSync.Ui
{
    /// <summary>
    /// Interaction logic for CredentialsWizardPage.xaml
    /// </summary>
    public partial class CredentialsWizardPage : WizardPage<WizardResult>
    {
        public CredentialsWizardPage(WizardViewModel model, WizardPagePosition pos)
        {
            this.Model = model;
            this.Position = pos;
        }

        protected override void Start()
        {
            base.Start();
            // The controls are created here rather than in the constructor, so the text box fields
            // are null before Start. The null checks in FormIsValid cover that.
            InitializeComponent();
            UpdateNavigationByValidation();
        }

        protected void TextFieldChanged(object sender, RoutedEventArgs e)
        {
            UpdateNavigationByValidation();
        }

        /// <summary>
        /// Enables Next when the form is valid, except on the last page, and disables it otherwise.
        /// </summary>
        protected void UpdateNavigationByValidation()
        {
            if (FormIsValid() && Position != WizardPagePosition.Last)
            {
                this.Model.CanNavigateNext = true;
            }
            else this.Model.CanNavigateNext = false;
        }

        /// <summary>
        /// Checks all four fields without stopping early. A null box or empty text in any of them
        /// makes the form invalid, while whitespace-only text still counts as filled.
        /// </summary>
        protected bool FormIsValid()
        {
            bool isValid = true;
            bool fieldIsValid = TxtUsername != null && !String.IsNullOrEmpty(TxtUsername.Text);
            if (!fieldIsValid) isValid = false;
            fieldIsValid = TxtPassword != null && !String.IsNullOrEmpty(TxtPassword.Text);
            if (!fieldIsValid) isValid = false;
            fieldIsValid = TxtFirm != null && !String.IsNullOrEmpty(TxtFirm.Text);
            if (!fieldIsValid) isValid = false;
            fieldIsValid = TxtMandant != null && !String.IsNullOrEmpty(TxtMandant.Text);
            if (!fieldIsValid) isValid = false;
            return isValid;
        }
    }
}
