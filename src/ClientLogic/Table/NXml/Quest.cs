namespace ClientLogic.Table.NXml
{
	using System;
	using System.Collections.Generic;
	using System.Xml;

	/// <summary>
	/// Client text of the quests, one XML file per quest in the language package:
	/// <code>
	/// &lt;Quest Index="1" Title="..."&gt;
	///   &lt;Task SubIndex="0"&gt;
	///     &lt;Portrait Custom="player" GrayFx="false"/&gt;
	///     &lt;ActiveMemo Text="..."/&gt; &lt;PassiveMemo Offset="0" Text="..."/&gt;
	///     &lt;ActiveSummary Text="..."/&gt; &lt;PassiveSummary Text="..."/&gt;
	///     &lt;Body&gt;&lt;Page Speaker="..." Text="..." Direction="false" GrayFx="false" Type="View"&gt;
	///       &lt;Select Target="Request" Icon="..." Text="..."/&gt;&lt;/Page&gt;&lt;/Body&gt;
	///     &lt;Accept&gt;...&lt;/Accept&gt; &lt;Refuse&gt;...&lt;/Refuse&gt; &lt;Reward&gt;...&lt;/Reward&gt;
	///   &lt;/Task&gt;
	/// &lt;/Quest&gt;
	/// </code>
	/// Loader reads the quest's title and task texts when the language is loaded; the talk pages
	/// are read from the same file only when a dialog opens (Task.Build).
	/// </summary>
	public class Quest
	{
		public class Flyweight
		{
			/// <summary>
			/// Who is shown beside a task in the quest menu: "player" for the user's own character,
			/// otherwise a dummy code.
			/// </summary>
			public class Portrait
			{
				public string CustomPortrait;
				public bool grayfx;
			}

			public int Index;
			public string Title;
			public NBase.NObject.NFlyweight.Asset AssetFlyweight;

			// Keyed by task SubIndex.
			public Dictionary<ushort, Portrait> PortraitTree = new Dictionary<ushort, Portrait>();
			public Dictionary<ushort, string> ActiveMemo = new Dictionary<ushort, string>();
			// Keyed by task SubIndex, then by the passive condition's offset.
			public Dictionary<ushort, Dictionary<int, string>> PassiveMemo = new Dictionary<ushort, Dictionary<int, string>>();
			public Dictionary<ushort, string> ActiveSummaryTree = new Dictionary<ushort, string>();
			public Dictionary<ushort, string> PassiveSummaryTree = new Dictionary<ushort, string>();
		}

		/// <summary>
		/// The talk of one task: the body pages, and the pages shown on accept, refuse and reward.
		/// </summary>
		public class Task
		{
			public class Page
			{
				public enum EType
				{
					Default,
					/// <summary>
					/// The page that offers accepting or completing the quest.
					/// </summary>
					View,
				}

				public class Select
				{
					public enum ETarget
					{
						Request,
						Refuse,
					}

					public ETarget Target;
					public string Icon;
					public string Text;
				}

				public Task Task;
				/// <summary>
				/// Position in its chain, 0 for the first page.
				/// </summary>
				public int Offset;
				public Page Next;
				public EType Type;
				public string Speaker;
				public string Text;
				/// <summary>
				/// true puts the speaker on the left.
				/// </summary>
				public bool direction;
				public bool grayfx;
				public List<Select> SelectList = new List<Select>();
			}

			public int QuestIndex;
			public int SubIndex;
			public Page Body;
			public Page Accept;
			public Page Refuse;
			public Page Reward;

			/// <summary>
			/// Reads the talk of one task from a quest file. Returns null when the file is of
			/// another quest or has no such task.
			/// </summary>
			public static Task Build(int questIndex, int subIndex, string text)
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(text);

				XmlNode root = xmlDoc.DocumentElement;
				if (int.Parse(root.Attributes["Index"].InnerText) != questIndex)
				{
					return null;
				}

				foreach (XmlNode taskNode in root.SelectNodes("Task"))
				{
					if (int.Parse(taskNode.Attributes["SubIndex"].InnerText) != subIndex)
					{
						continue;
					}

					Task task = new Task();
					task.QuestIndex = questIndex;
					task.SubIndex = subIndex;
					task.Body = task.buildPages(taskNode.SelectSingleNode("Body"));
					task.Accept = task.buildPages(taskNode.SelectSingleNode("Accept"));
					task.Refuse = task.buildPages(taskNode.SelectSingleNode("Refuse"));
					task.Reward = task.buildPages(taskNode.SelectSingleNode("Reward"));
					return task;
				}
				return null;
			}

			/// <summary>
			/// Chains the pages of one section in document order; a missing or empty section
			/// gives null.
			/// </summary>
			private Page buildPages(XmlNode section)
			{
				if (section == null)
				{
					return null;
				}

				Page first = null;
				Page last = null;
				foreach (XmlNode pageNode in section.SelectNodes("Page"))
				{
					Page page = new Page();
					page.Task = this;
					page.Offset = (last == null) ? 0 : last.Offset + 1;
					page.Speaker = attribute(pageNode, "Speaker", string.Empty);
					page.Text = attribute(pageNode, "Text", string.Empty);
					page.direction = bool.Parse(attribute(pageNode, "Direction", "false"));
					page.grayfx = bool.Parse(attribute(pageNode, "GrayFx", "false"));
					page.Type = (Page.EType)Enum.Parse(typeof(Page.EType), attribute(pageNode, "Type", "Default"));

					foreach (XmlNode selectNode in pageNode.SelectNodes("Select"))
					{
						Page.Select select = new Page.Select();
						select.Target = (Page.Select.ETarget)Enum.Parse(typeof(Page.Select.ETarget), selectNode.Attributes["Target"].InnerText);
						select.Icon = attribute(selectNode, "Icon", string.Empty);
						select.Text = attribute(selectNode, "Text", string.Empty);
						page.SelectList.Add(select);
					}

					if (last == null)
					{
						first = page;
					}
					else
					{
						last.Next = page;
					}
					last = page;
				}
				return first;
			}
		}

		public class TContainer
		{
			/// <summary>
			/// The quests by quest index.
			/// </summary>
			public Dictionary<int, Flyweight> IndexTree = new Dictionary<int, Flyweight>();
		}

		public class Static
		{
			private static Static instance = new Static();
			public static Static Instance
			{
				get { return instance; }
			}

			public TContainer Container = new TContainer();
		}

		public static class Loader
		{
			/// <summary>
			/// Reads the quest-level texts of one quest file. A quest index already loaded throws.
			/// </summary>
			public static void Load(string fileName, string text)
			{
				XmlDocument xmlDoc = new XmlDocument();
				xmlDoc.LoadXml(text);

				XmlNode root = xmlDoc.DocumentElement;
				Flyweight quest = new Flyweight();
				quest.Index = int.Parse(root.Attributes["Index"].InnerText);
				quest.Title = attribute(root, "Title", string.Empty);
				// The same file is loaded again for the talk pages when a dialog opens.
				quest.AssetFlyweight = NBase.NObject.NFlyweight.Static.Instance.AssetContainer.Insert(fileName);

				foreach (XmlNode taskNode in root.SelectNodes("Task"))
				{
					ushort subIndex = ushort.Parse(taskNode.Attributes["SubIndex"].InnerText);
					for (XmlNode node = taskNode.FirstChild; node != null; node = node.NextSibling)
					{
						switch (node.Name)
						{
						case "Portrait":
							Flyweight.Portrait portrait = new Flyweight.Portrait();
							portrait.CustomPortrait = node.Attributes["Custom"].InnerText;
							portrait.grayfx = bool.Parse(attribute(node, "GrayFx", "false"));
							quest.PortraitTree[subIndex] = portrait;
							break;
						case "ActiveMemo":
							quest.ActiveMemo[subIndex] = node.Attributes["Text"].InnerText;
							break;
						case "PassiveMemo":
							Dictionary<int, string> memoTree;
							if (false == quest.PassiveMemo.TryGetValue(subIndex, out memoTree))
							{
								memoTree = new Dictionary<int, string>();
								quest.PassiveMemo.Add(subIndex, memoTree);
							}
							memoTree[int.Parse(node.Attributes["Offset"].InnerText)] = node.Attributes["Text"].InnerText;
							break;
						case "ActiveSummary":
							quest.ActiveSummaryTree[subIndex] = node.Attributes["Text"].InnerText;
							break;
						case "PassiveSummary":
							quest.PassiveSummaryTree[subIndex] = node.Attributes["Text"].InnerText;
							break;
						}
					}
				}

				Static.Instance.Container.IndexTree.Add(quest.Index, quest);
			}
		}

		public static class Linker
		{
			/// <summary>
			/// Pairs each loaded quest with the logic quest of the same index, so the logic
			/// quest's pair is its client text. Quests with no logic row stay unpaired.
			/// </summary>
			public static void Link()
			{
				foreach (KeyValuePair<int, Flyweight> pair in Static.Instance.Container.IndexTree)
				{
					Logic.NTable.NFlyweight.NQuest.Task.BinaryFlyweight quest = Logic.NTable.NFlyweight.NQuest.Task.Static.Instance.BinaryParentContainer.SearchIndex(pair.Key);
					if (quest != null)
					{
						quest.pair = pair.Value;
					}
				}
			}
		}

		private static string attribute(XmlNode node, string name, string defaultValue)
		{
			XmlAttribute attr = node.Attributes[name];
			return (attr == null) ? defaultValue : attr.InnerText;
		}
	}
}
