using System.Windows;
using System.Windows.Navigation;

namespace BPNOutlookSync.Ui
{
    /// <summary>
    /// Base of the wizard's pages. The page's Model is its DataContext, so the buttons and fields
    /// bind to it.
    /// </summary>
    public class WizardPage<T> : PageFunction<T>
    {
        private WizardViewModel model;
        private WizardPagePosition position;
        private WizardPage<T> nextPage;

        public WizardPage()
        {
            Loaded += OnPageLoaded;
        }

        public WizardViewModel Model
        {
            get { return model; }
            set
            {
                model = value;
                DataContext = value;
            }
        }

        public WizardPagePosition Position
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>
        /// The page that Next goes on to.
        /// </summary>
        public WizardPage<T> NextPage
        {
            get { return nextPage; }
            set { nextPage = value; }
        }

        /// <summary>
        /// Runs each time the page is shown, Back included, where PageFunctionBase.Start runs only
        /// at its first navigation. Only Cancel is enabled until the page enables more.
        /// </summary>
        protected new virtual void Start()
        {
            Model.ResetNavigation();
            Model.UpdateNavigationByPos(Position);
        }

        private void OnPageLoaded(object sender, RoutedEventArgs e)
        {
            Start();
        }

        protected void OnPrevButtonClick(object sender, RoutedEventArgs e)
        {
            NavigationService.GoBack();
        }

        protected void OnNextButtonClick(object sender, RoutedEventArgs e)
        {
            NavigationService.Navigate(NextPage);
        }

        /// <summary>
        /// A page that returns ends the wizard and closes its window.
        /// </summary>
        protected override void OnReturn(ReturnEventArgs<T> e)
        {
            Window.GetWindow(this).Close();
        }
    }
}
