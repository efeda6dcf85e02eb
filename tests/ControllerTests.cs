/*
 * Checks two controllers in isolation. The language controller should take its LCID from the
 * second command-line argument, set the thread cultures and fall back to 2057. The logging
 * controller should keep writing to its log file after a remote logger is attached. The language
 * controller changes the current thread's cultures, so the language tests save them at
 * construction and restore them in Dispose, which xUnit calls after each test.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using Dial.PlugIns.Standard.Offline.Controller;
using Xunit;

namespace Dial.PlugIns.Standard.Offline.Tests
{
    public class LanguageControllerTests : IDisposable
    {
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;
        private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
            Thread.CurrentThread.CurrentUICulture = _uiCulture;
        }

        [Fact]
        public void TakesTheSupportedLcidFromTheSecondArgumentAndSetsTheCulture()
        {
            var controller = new LanguageController(new List<int> { 2057, 1031 }, new[] { "Catalogues", "1031" });

            Assert.Equal(1031, controller.LanguageId);
            Assert.Equal(1031, Thread.CurrentThread.CurrentUICulture.LCID);
        }

        [Theory]
        [InlineData("9999")]
        [InlineData(null)]
        public void FallsBackToBritishEnglish(string lcid)
        {
            // A culture outside the supported list is set first, so the expected 2057 cannot
            // simply be the thread's current culture.
            Thread.CurrentThread.CurrentCulture = new CultureInfo(1036);
            var args = lcid == null ? new[] { "Catalogues" } : new[] { "Catalogues", lcid };

            var controller = new LanguageController(new List<int> { 2057, 1031 }, args);

            Assert.Equal(2057, controller.LanguageId);
        }
    }

    public class LoggingControllerTests
    {
        [Fact]
        public void WritesToTheLogFileAlsoAfterTheRemoteLoggerIsAdded()
        {
            // This is the file the logging controller is expected to write to, under the user's
            // documents folder. The GUID in each message makes the Contains checks match only this
            // run's entries.
            var logFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Northwind Lighting\\Logs", "StandardOfflineCatalogue.txt");
            var controller = new LoggingController();
            var first = "first entry " + Guid.NewGuid();
            var second = "second entry " + Guid.NewGuid();

            controller.Factory.CreateForType<LoggingControllerTests>().Error(first);
            controller.InitializeRemoteLogger("NorthwindLighting", Guid.NewGuid());
            // This logger is created after InitializeRemoteLogger, so finding the second entry in
            // the file shows that file logging continues after that call.
            controller.Factory.CreateForType<LoggingControllerTests>().Error(new InvalidOperationException("boom"), second);

            var text = File.ReadAllText(logFile);
            Assert.Contains(first, text);
            Assert.Contains(second, text);
            Assert.NotNull(controller.ApiLoggerFactory);
        }
    }
}
