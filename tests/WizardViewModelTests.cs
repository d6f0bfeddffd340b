/*
 * Checks WizardViewModel's navigation flags. A new model allows only Cancel. UpdateNavigationByPos
 * clears Prev on First and Single pages and Next on Last and Single pages, and leaves the other
 * flags set and Cancel on.
 */
using BPNOutlookSync.Ui;
using Xunit;

namespace BPNOutlookSync.Tests
{
    public class WizardViewModelTests
    {
        [Theory]
        [InlineData(WizardPagePosition.First, false, true)]
        [InlineData(WizardPagePosition.Middle, true, true)]
        [InlineData(WizardPagePosition.Last, true, false)]
        [InlineData(WizardPagePosition.Single, false, false)]
        public void PositionClearsOnlyTheWaysItForbids(WizardPagePosition pos, bool prev, bool next)
        {
            // Null settings and repositories are enough here, since setting and updating the flags
            // uses none of them.
            WizardViewModel model = new WizardViewModel(null, null, null);
            Assert.Equal(new[] { false, false, true, false },
                new[] { model.CanNavigatePrev, model.CanNavigateNext, model.CanCancel, model.CanFinish });

            model.CanNavigatePrev = true;
            model.CanNavigateNext = true;
            model.UpdateNavigationByPos(pos);

            Assert.Equal(prev, model.CanNavigatePrev);
            Assert.Equal(next, model.CanNavigateNext);
            Assert.True(model.CanCancel);
        }
    }
}
