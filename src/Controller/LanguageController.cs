/*
 * Picks a supported language identifier from the second command-line argument, or else from the
 * current thread culture, and falls back to 2057 otherwise. It then applies that culture to the
 * current thread's formatting and UI culture.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;

namespace Dial.PlugIns.Standard.Offline.Controller
{
	public class LanguageController
	{
		private readonly List<int> _supportedLanguages;
		public int LanguageId { get; set; }

		public LanguageController(List<int> supportedLanguages, string[] args)
		{
			_supportedLanguages = supportedLanguages;
			LanguageId = DetermineLanguage(args);
			var culture = new CultureInfo(LanguageId);
			Thread.CurrentThread.CurrentCulture = culture;
			Thread.CurrentThread.CurrentUICulture = culture;
		}

		private int DetermineLanguage(string[] args)
		{
			int languageId;
			if (args.Length > 1 && int.TryParse(args[1], out languageId))
			{
				// An argument that parses but is not in the supported list falls back to 2057, not
				// to the thread culture.
				return _supportedLanguages.Contains(languageId) ? languageId : 2057;
			}
			return _supportedLanguages.Contains(Thread.CurrentThread.CurrentCulture.LCID)
				? Thread.CurrentThread.CurrentCulture.LCID
				: 2057;
		}
	}
}
