/*
 * Wraps a statistics sender for the standard offline tool. Creating it reports a plug-in start,
 * and each SendStatisticEntry call reports an action for one article or for each article in a
 * list.
 */
using System.Collections.Generic;
using Dial.Css.Api.Client.PlugIns;
using Dial.Css.Api.Client.PlugIns.Enums;
using Dial.PlugInComponents.Model;

namespace Dial.PlugIns.Standard.Offline.Controller
{
	public class StatisticsController
	{
		private readonly PlugInStatisticsSender _statisticsSender;

		public StatisticsController(string manufacturerOpkName)
		{
			_statisticsSender = new PlugInStatisticsSender(ToolName.StandardOffline, manufacturerOpkName);
			_statisticsSender.SendPlugInStartStatistics();
		}

		public void SendStatisticEntry(PlugInAction action, List<Article> articles)
		{
			if (_statisticsSender != null)
			{
				// One statistics entry is sent per article; an empty list sends nothing.
				foreach (var article in articles)
				{
					_statisticsSender.SendStatistics(action, article);
				}
			}
		}

		public void SendStatisticEntry(PlugInAction action, Article article)
		{
			if (_statisticsSender != null)
			{
				_statisticsSender.SendStatistics(action, article);
			}
		}
	}
}
