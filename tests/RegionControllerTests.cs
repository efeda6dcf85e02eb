/*
 * Checks the region controller built on the Indoor catalogue: the list it offers, how it restores
 * the last chosen region from the saved settings, and how it saves and announces a new choice.
 * LastRegion in Settings.Default persists between tests, so the restore test sets it before each
 * call.
 */
using System.Collections.Generic;
using Dial.PlugInComponents.Translations;
using Dial.PlugIns.Standard.Offline.Controller;
using Dial.PlugIns.Standard.Offline.Properties;
using Xunit;

namespace Dial.PlugIns.Standard.Offline.Tests
{
    public class RegionControllerTests
    {
        private static RegionController CreateController()
        {
            return new RegionController(Catalogues.LoadSingle("Indoor"));
        }

        [Fact]
        public void OffersAllRegionsFirstThenTheRegionsOfTheArticles()
        {
            // Translations.Region is the entry for all regions. After it come the regions found in
            // the Indoor articles.
            Assert.Equal(new List<string> { Translations.Region, "Europe", "North America" }, CreateController().Regions);
        }

        [Theory]
        [InlineData("North America", "North America")]
        [InlineData("Atlantis", null)]
        [InlineData("", null)]
        public void RestoresTheLastRegionOnlyWhileItIsOffered(string lastRegion, string expected)
        {
            var controller = CreateController();
            string announced = null;
            controller.SetSelectedRegion += region => announced = region;
            Settings.Default.LastRegion = lastRegion;

            // An unknown or empty saved region falls back to the all-regions entry.
            // SetSelectedRegion announces whichever region ends up selected, so announced must
            // match SelectedRegion in every case.
            controller.LoadLastRegion();

            Assert.Equal(expected ?? Translations.Region, controller.SelectedRegion);
            Assert.Equal(controller.SelectedRegion, announced);
        }

        [Fact]
        public void SavesAndAnnouncesAChosenRegionAndIgnoresNull()
        {
            var controller = CreateController();
            var announcements = 0;
            controller.RegionSelection += () => announcements++;

            controller.RegionSelectionChanged("Europe");
            // Null neither replaces the selection nor raises RegionSelection, so announcements
            // stays at 1 and the saved setting keeps Europe.
            controller.RegionSelectionChanged(null);

            Assert.Equal("Europe", controller.SelectedRegion);
            Assert.Equal("Europe", Settings.Default.LastRegion);
            Assert.Equal(1, announcements);
        }
    }
}
