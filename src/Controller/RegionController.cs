/*
 * Builds the list of region choices from the database articles, headed by a translated placeholder
 * entry, and tracks the selected region. The constructor fills the list, so both public methods
 * can rely on it. LoadLastRegion restores the region stored in application settings and raises
 * SetSelectedRegion. RegionSelectionChanged saves a new choice to settings and raises
 * RegionSelection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dial.PlugIns.Backend.ArticleSearch.Queries;
using Dial.PlugIns.Standard.Offline.DataAccess;
using Dial.PlugIns.Standard.Offline.Properties;
using Dial.PlugInComponents.Translations;

namespace Dial.PlugIns.Standard.Offline.Controller
{
	public class RegionController
	{
		public event Action<string> SetSelectedRegion;
		public event Action RegionSelection;

		public string SelectedRegion { get; set; }
		public List<string> Regions;
		private readonly DatabaseAccess _databaseAccess;

		public RegionController(DatabaseAccess databaseAccess)
		{
			_databaseAccess = databaseAccess;
			LoadRegionFilter();
		}

		private void LoadRegionFilter()
		{
			var searchPossibilities = new StandardProductInformationProvider().GetProductInformation(_databaseAccess.Articles);
			// The placeholder is always at index 0, which LoadLastRegion compares against.
			Regions = new List<string> { Translations.Region };
			Regions.AddRange(searchPossibilities.Regions);
		}

		public void LoadLastRegion()
		{
			SelectedRegion = Translations.Region;
			var lastRegion = Settings.Default.LastRegion;
			// A stored value is used only if it is non-empty, still among the loaded regions and
			// not the placeholder; otherwise the placeholder stays selected.
			if (!string.IsNullOrEmpty(lastRegion) && Regions.Contains(lastRegion) && !lastRegion.Equals(Regions.First()))
			{
				SelectedRegion = lastRegion;
			}
			InvokeSetSelectedRegion(SelectedRegion);
		}

		public void RegionSelectionChanged(object value)
		{
			// A null value is ignored, so neither the setting nor the event changes.
			if (value != null)
			{
				SelectedRegion = value.ToString();
				Settings.Default.LastRegion = SelectedRegion;
				Settings.Default.Save();
				
				InvokeRegionSelection();
			}
		}

		private void InvokeSetSelectedRegion(string region)
		{
			SetSelectedRegion?.Invoke(region);
		}

		private void InvokeRegionSelection()
		{
			RegionSelection?.Invoke();
		}
	}
}
