namespace BPNOutlookSync.Ui
{
    /// <summary>
    /// Where a page stands in the wizard; Single is a wizard of one page.
    /// </summary>
    public enum WizardPagePosition
    {
        First,
        Middle,
        Last,
        Single
    }

    public enum WizardResult
    {
        Finished
    }
}
