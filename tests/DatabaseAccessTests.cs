/*
 * Drives the shared DatabaseAccess instance through loading the sample catalogues, then checks
 * what it exposes: articles, regions, merged groups, lookups by id and label, manufacturer
 * information and pictures. Every test reinitializes the same instance, so each ArticlesRead
 * handler is removed in a finally block and cannot count loads made by later tests. The expected
 * counts and names come from the sample data: Indoor holds articles 1001 to 1005, and Outdoor
 * holds five more, including another 1001.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Dial.PlugIns.Models;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Model;
using Xunit;

namespace Dial.PlugIns.Standard.Offline.Tests
{
    public class DatabaseAccessTests
    {
        [Fact]
        public void LoadsOneCatalogueAndAnnouncesItOnceWhileBusy()
        {
            var databaseAccess = DatabaseAccess.GetInstance();
            var busyWhenRead = new List<bool>();
            // Records IsBusy at each announcement. A single true entry shows the event fires once,
            // before the busy flag is cleared.
            Action onRead = () => busyWhenRead.Add(databaseAccess.IsBusy);
            databaseAccess.ArticlesRead += onRead;
            try
            {
                Catalogues.LoadSingle("Indoor");
            }
            finally
            {
                databaseAccess.ArticlesRead -= onRead;
            }

            Assert.Equal(new[] { true }, busyWhenRead);
            Assert.False(databaseAccess.IsBusy);
            Assert.Equal("Indoor", databaseAccess.DatabaseLabel);
            Assert.Equal(new[] { 1001, 1002, 1003, 1004, 1005 }, databaseAccess.Articles.Select(a => a.NodeId).OrderBy(id => id));
            Assert.All(databaseAccess.Articles, a => Assert.Equal("Indoor", a.Database.Label));
            Assert.Equal(new[] { "Europe", "North America" }, databaseAccess.Regions.Select(r => r.Name).OrderBy(n => n));
            // Indoor alone gives Group1 three elements; compare with five once Outdoor is merged
            // in.
            Assert.Equal(3, databaseAccess.Groups["Group1"].Elements.Count);
        }

        [Fact]
        public void StaysBusyWithoutAnnouncementWhenTheSearchTableCannotBeRead()
        {
            var folder = Path.Combine(Path.GetTempPath(), "BrokenCatalogue");
            Directory.CreateDirectory(folder);
            // The real database file is copied, but the search table is written truncated and
            // malformed, so only the search table read fails.
            File.Copy(Path.Combine(Catalogues.Folder, "Indoor", "Catalogue.dxb"), Path.Combine(folder, "Catalogue.dxb"), true);
            File.WriteAllText(Path.Combine(folder, "SearchTable.xml"), "<SearchTable");
            var databaseAccess = DatabaseAccess.GetInstance();
            var reads = 0;
            Action onRead = () => reads++;
            databaseAccess.ArticlesRead += onRead;
            try
            {
                databaseAccess.InitializeSingleDatabaseAccess(new SearchTableLocationInformation { SearchTablePath = Path.Combine(folder, "SearchTable.xml"), DatabaseLabel = "Broken" }, Catalogues.Logging, Catalogues.Language);
            }
            finally
            {
                databaseAccess.ArticlesRead -= onRead;
            }

            // A failed read is expected to leave the instance busy, raise no announcement and
            // expose no articles.
            Assert.Equal(0, reads);
            Assert.True(databaseAccess.IsBusy);
            Assert.Empty(databaseAccess.Articles);
        }

        [Fact]
        public void LabelsTheArticlesWithTheCatalogueFolderNameSoTheirPicturesAreFound()
        {
            // The folder name differs from the catalogue's usual label, so pictures resolve only
            // if the articles carry the label given here.
            var folder = Path.Combine(Path.GetTempPath(), "Indoor 2024");
            // Files is created first because File.Copy does not create missing folders. Each
            // target path is the source path minus the Indoor folder and its separator, so
            // Catalogues/Indoor/Files/9002.png becomes Files/9002.png.
            Directory.CreateDirectory(Path.Combine(folder, "Files"));
            foreach (var file in Directory.GetFiles(Path.Combine(Catalogues.Folder, "Indoor"), "*", SearchOption.AllDirectories))
            {
                File.Copy(file, Path.Combine(folder, file.Substring(Path.Combine(Catalogues.Folder, "Indoor").Length + 1)), true);
            }
            var databaseAccess = DatabaseAccess.GetInstance();
            databaseAccess.InitializeSingleDatabaseAccess(new SearchTableLocationInformation { SearchTablePath = Path.Combine(folder, "SearchTable.xml"), DatabaseLabel = "Indoor 2024" }, Catalogues.Logging, Catalogues.Language);

            Assert.All(databaseAccess.Articles, a => Assert.NotNull(databaseAccess.LoadImageFile(a.Picture, a.Database.Label)));
        }

        [Fact]
        public void LoadsBothCataloguesAndMergesGroupElementsOfTheSameName()
        {
            var databaseAccess = DatabaseAccess.GetInstance();
            var reads = 0;
            Action onRead = () => reads++;
            databaseAccess.ArticlesRead += onRead;
            try
            {
                Catalogues.LoadBoth("Indoor");
            }
            finally
            {
                databaseAccess.ArticlesRead -= onRead;
            }

            // Loading two catalogues still raises ArticlesRead only once.
            Assert.Equal(1, reads);
            Assert.False(databaseAccess.IsBusy);
            Assert.Equal(10, databaseAccess.Articles.Count);
            // The total is five rather than a plain sum: an element named Linear luminaires exists
            // in both catalogues, is kept once and lists articles from both databases.
            var linear = databaseAccess.Groups["Group1"].Elements.Where(e => e.Name == "Linear luminaires").ToList();
            Assert.Single(linear);
            Assert.Equal(new[] { "Indoor", "Outdoor" }, linear[0].UsedInArticles.Select(a => a.Database.Label).Distinct().OrderBy(l => l));
            Assert.Equal(5, databaseAccess.Groups["Group1"].Elements.Count);
        }

        [Fact]
        public void FindsArticlesByIdAndLabelInTheGivenOrder()
        {
            var databaseAccess = Catalogues.LoadBoth("Indoor");

            // An identifier without a label is expected to resolve to the database that holds that
            // id, here Outdoor for 2002. Id 1001 exists in both catalogues, which is why the first
            // and last names differ.
            var articles = databaseAccess.GetArticles(new List<ArticleIdentifier>
            {
                new ArticleIdentifier { ArticleId = 1001, DatabaseLabel = "Outdoor" },
                new ArticleIdentifier { ArticleId = 2002 },
                new ArticleIdentifier { ArticleId = 1001, DatabaseLabel = "Indoor" }
            });

            Assert.Equal(new[] { "Outdoor", "Outdoor", "Indoor" }, articles.Select(a => a.Database.Label));
            Assert.Equal(new[] { 1001, 2002, 1001 }, articles.Select(a => a.NodeId));
            Assert.NotEqual(articles[0].Name, articles[2].Name);
            // Asking for an id under a database that lacks it throws InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => databaseAccess.GetArticles(new List<ArticleIdentifier> { new ArticleIdentifier { ArticleId = 2001, DatabaseLabel = "Indoor" } }));
        }

        [Fact]
        public void TakesTheManufacturerInfoFromTheConfiguredDatabase()
        {
            Assert.Equal("Sample Luminaires Ltd.", Catalogues.LoadBoth("Indoor").GetManufacturerInfo().Name);
            Assert.NotNull(Catalogues.LoadBoth("Indoor").GetManufacturerInfo().GetPicture(0));
            // With Outdoor as the source, no manufacturer information is returned.
            Assert.Null(Catalogues.LoadBoth("Outdoor").GetManufacturerInfo());
        }

        [Fact]
        public void LoadsTheReducedPictureFallsBackToTheFullOneAndHasNoneForIdZero()
        {
            var databaseAccess = Catalogues.LoadSingle("Indoor");
            var files = Path.Combine(Catalogues.Folder, "Indoor", "Files");

            // Picture 9001 has a reduced file with the _small suffix and is loaded from it.
            // Picture 9002 has only the full file and is loaded from that. Id 0 means no picture.
            Assert.Equal(File.ReadAllBytes(Path.Combine(files, "9001_small.png")), databaseAccess.LoadImageFile(9001, "Indoor").BinaryContent);
            Assert.Equal(File.ReadAllBytes(Path.Combine(files, "9002.png")), databaseAccess.LoadImageFile(9002, "Indoor").BinaryContent);
            Assert.Null(databaseAccess.LoadImageFile(0, "Indoor"));
        }

        [Fact]
        public void LoadsTheFullPictureWhereTheCatalogueHasNoReducedOnes()
        {
            var databaseAccess = Catalogues.LoadSingle("Outdoor");
            var picture = databaseAccess.Articles.First(a => a.NodeId == 2001).Picture;

            // Outdoor is set up without reduced images, so its picture is loaded from <id>.png
            // directly.
            Assert.False(databaseAccess.GetUseReducedImages("Outdoor"));
            Assert.Equal(File.ReadAllBytes(Path.Combine(Catalogues.Folder, "Outdoor", "Files", picture + ".png")), databaseAccess.LoadImageFile(picture, "Outdoor").BinaryContent);
        }
    }
}
