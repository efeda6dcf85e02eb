/*
 * Checks how a grid row is built from an article: its id, database label, first mounting type,
 * efficacy as text and a colour temperature taken from one of its equipments. The fixture article
 * differs between tests only in flux, power and equipments.
 */
using System.Collections.Generic;
using Dial.PlugInComponents.Model;
using Dial.PlugIns.Standard.Offline.Model;
using Xunit;

namespace Dial.PlugIns.Standard.Offline.Tests
{
    public class DataGridViewArticleTests
    {
        private static Article CreateArticle(double flux, double power, params Equipment[] equipments)
        {
            return new Article
            {
                NodeId = 7,
                Name = "Spot",
                Number = "S-1",
                Database = new Database { Label = "Indoor" },
                MountingTypes = new List<ArticleMountingType> { new ArticleMountingType { MountingType = "Ceiling" }, new ArticleMountingType { MountingType = "Wall" } },
                Flux = flux,
                Power = power,
                Equipments = new List<Equipment>(equipments)
            };
        }

        private static Equipment EquipmentWith(int sortNo, string colorTemperature)
        {
            return new Equipment { SortNo = sortNo, Lamps = new List<Lamp> { new Lamp { ColorTemperature = colorTemperature } } };
        }

        [Fact]
        public void TakesTheRowFromTheArticleWithTheDefaultEquipmentsColourTemperature()
        {
            // Efficacy is flux over power with one decimal: 1000 / 30 = 33.33 gives "33.3". Cct is
            // taken from the equipment with SortNo 0, even though that equipment is listed second.
            var row = new DataGridViewArticle(CreateArticle(1000, 30, EquipmentWith(1, "3000"), EquipmentWith(0, "4000")));

            Assert.Equal(7, row.ArticleId);
            Assert.Equal("Indoor", row.DatabaseLabel);
            Assert.Equal("Ceiling", row.MountingType);
            Assert.Equal("33.3", row.Efficacy);
            Assert.Equal(4000, row.Cct);
        }

        [Fact]
        public void LeavesEfficacyAndColourTemperatureEmptyWithoutData()
        {
            // With zero power the row is expected to have no efficacy. The non-numeric lamp value
            // RGB yields a Cct of 0.
            var row = new DataGridViewArticle(CreateArticle(1000, 0, EquipmentWith(1, "RGB")));

            Assert.Null(row.Efficacy);
            Assert.Equal(0, row.Cct);
        }
    }
}
