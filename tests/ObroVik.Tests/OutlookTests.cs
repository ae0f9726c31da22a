/*
 * Runs the Outlook add-in module against OfficeStubs' OutlookApplication and checks what reaches
 * it: bars shown or hidden by folder and item type, window and application events with their
 * Cancel passed back, the version 9.0 event path, folder items events and option pages. Every test
 * keeps one order: delete its ProgID's add-in key, create the application, Connect a module, act
 * and assert, Disconnect, which stops the module and requires an empty Errors list, then delete
 * the key again in finally. The test classes at the end define the module's bars and record what
 * their overrides receive.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using ObroVik.MSO;
using OfficeStubs;
using Xunit;

namespace ObroVik.Tests
{
	/// <summary>
	/// The add-in module as the stand-in Outlook runs it: its explorer and inspector bars shown per
	/// window by item type, its Outlook events, the items events of a folder and the option pages.
	/// Each test uses an add-in ProgID of its own and deletes the add-in's registry key.
	/// </summary>
	public class OutlookTests
	{
		/// <summary>
		/// Passed with each test's ProgID to DeleteAddinKey, both before the test and in its
		/// finally block.
		/// </summary>
		private const string OutlookAddinsKey = @"Software\Microsoft\Office\Outlook\AddIns\";

		[Fact]
		public void AnExplorerShowsTheExplorerBarForMailFoldersOnly()
		{
			const string progId = "ObroVik.Tests.Outlook.Explorer";
			// Deleting first means a key left behind by a run that stopped early cannot affect
			// this one.
			TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			try
			{
				OutlookApplication outlook = new OutlookApplication();
				using (TestOutlookAddinModule module = Connect(outlook, progId))
				{
					OutlookNameSpace session = outlook.GetNamespace("MAPI");
					List<object> newExplorers = new List<object>();
					List<string> switches = new List<string>();
					// Collects each window passed to OlNewExplorer, so the assertion below can
					// require exactly one call for the added explorer.
					module.OlNewExplorer += delegate(object sender, object window) { newExplorers.Add(window); };
					module.OlExplorerBeforeFolderSwitch += delegate(object sender, OBDELIXOlExplorerBeforeFolderSwitchEventArgs e)
					{
						// The switch to Tasks is refused.
						e.Cancel = ((OutlookFolder)e.NewFolder).Name == "Tasks";
					};
					// Records a switch only once it has happened, by the explorer's folder name at
					// that moment; a refused switch adds nothing.
					module.OlExplorerFolderSwitch += delegate(object sender, object window) { switches.Add(((OutlookExplorer)window).CurrentFolder.Name); };

					// The explorer open at start-up has the explorer bar, not the inspector bar.
					Assert.Contains(TestOutlookAddinModule.ExplorerBarName, BarNames(outlook.Explorers[1].CommandBars));
					// Bars are per window: the explorer present at start-up carries the explorer
					// bar and never the inspector bar.
					Assert.DoesNotContain(TestOutlookAddinModule.InspectorBarName, BarNames(outlook.Explorers[1].CommandBars));

					// Display raises OlNewExplorer for the new window, and the bar shows because
					// the starting folder, 6, is the Inbox, as the recorded switches confirm.
					OutlookExplorer explorer = outlook.Explorers.Add(session.GetDefaultFolder(6), Type.Missing);
					explorer.Display();

					Assert.Equal(new object[] { explorer }, newExplorers);
					Assert.True(IsShown(explorer.CommandBars, TestOutlookAddinModule.ExplorerBarName));
					// The bar's only button is Controls[1], indexed from one, with the caption set
					// in TestOutlookAddinModule.
					Assert.Equal("Explorer Button", explorer.CommandBars[TestOutlookAddinModule.ExplorerBarName].Controls[1].Caption);

					// Trace: folder 10 is Contacts and holds no mail, so the bar hides. Folder 13
					// is Tasks, which the BeforeFolderSwitch handler refuses, so the folder stays
					// Contacts and nothing is recorded. Going back to 6 (Inbox) shows the bar
					// again, so switches ends as Contacts then Inbox.
					explorer.CurrentFolder = session.GetDefaultFolder(10);
					Assert.False(IsShown(explorer.CommandBars, TestOutlookAddinModule.ExplorerBarName));
					explorer.CurrentFolder = session.GetDefaultFolder(13);
					Assert.Equal("Contacts", explorer.CurrentFolder.Name);
					explorer.CurrentFolder = session.GetDefaultFolder(6);
					Assert.True(IsShown(explorer.CommandBars, TestOutlookAddinModule.ExplorerBarName));
					Assert.Equal(new string[] { "Contacts", "Inbox" }, switches);

					// Stop and the Errors check run inside the using block, while the module is
					// not yet disposed.
					Disconnect(module);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			}
		}

		[Fact]
		public void AnInspectorOnAMailItemGetsTheInspectorBar()
		{
			const string progId = "ObroVik.Tests.Outlook.Inspector";
			TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			try
			{
				OutlookApplication outlook = new OutlookApplication();
				using (TestOutlookAddinModule module = Connect(outlook, progId))
				{
					List<string> newInspectors = new List<string>();
					// Each new inspector is recorded as its item's subject plus the folder name
					// the event passes.
					module.OlNewInspector += delegate(object sender, object inspector, string folderName)
					{
						newInspectors.Add(((OutlookInspector)inspector).CurrentItem.Subject + " in " + folderName);
					};
					OutlookItem mail = outlook.CreateItem(0);
					mail.Subject = "Mail";
					OutlookItem contact = outlook.CreateItem(2);
					contact.Subject = "Contact";

					OutlookInspector mailInspector = outlook.Inspectors.Add(mail);
					mailInspector.Display();
					OutlookInspector contactInspector = outlook.Inspectors.Add(contact);
					contactInspector.Display();

					// The folder name is that of the active explorer's folder.
					Assert.Equal(new string[] { @"Mail in Personal Folders\Inbox", @"Contact in Personal Folders\Inbox" }, newInspectors);
					// Only the inspector on the mail item shows the inspector bar, matching
					// ItemTypes olMail. The contact's inspector has no shown bar of that name, and
					// no inspector gets the explorer bar.
					Assert.True(IsShown(mailInspector.CommandBars, TestOutlookAddinModule.InspectorBarName));
					Assert.Equal("Inspector Button", mailInspector.CommandBars[TestOutlookAddinModule.InspectorBarName].Controls[1].Caption);
					Assert.DoesNotContain(TestOutlookAddinModule.ExplorerBarName, BarNames(mailInspector.CommandBars));
					Assert.False(IsShown(contactInspector.CommandBars, TestOutlookAddinModule.InspectorBarName));

					// Both inspectors are closed before Disconnect, so the module stops with no
					// inspector window open.
					contactInspector.Close(1);
					mailInspector.Close(1);
					Disconnect(module);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			}
		}

		[Fact]
		public void ItemSendReachesTheOutlookEventsAndItsCancelReachesOutlook()
		{
			const string progId = "ObroVik.Tests.Outlook.ItemSend";
			TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			try
			{
				OutlookApplication outlook = new OutlookApplication();
				using (TestOutlookAddinModule module = Connect(outlook, progId))
				{
					List<object> sent = new List<object>();
					// Read by the handler at each send. Flipping it between the two sends makes
					// the first send cancelled and the second completed.
					bool cancel = true;
					module.OutlookEvents.ItemSend += delegate(object sender, OBDELIXOlItemSendEventArgs e)
					{
						sent.Add(e.Item);
						e.Cancel = cancel;
					};
					OutlookItem mail = outlook.CreateItem(0);

					// The handler's Cancel reaches Outlook: Sent stays false after this call and
					// turns true after the next, and the handler sees the same item both times.
					mail.Send();
					Assert.False(mail.Sent);
					cancel = false;
					mail.Send();
					Assert.True(mail.Sent);
					Assert.Equal(new object[] { mail, mail }, sent);

					Disconnect(module);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			}
		}

		[Fact]
		public void AnItemsBeforeDeleteReachesTheItemEventsAndItsCancelReachesOutlook()
		{
			const string progId = "ObroVik.Tests.Outlook.BeforeDelete";
			TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			try
			{
				OutlookApplication outlook = new OutlookApplication();
				using (TestOutlookAddinModule module = Connect(outlook, progId))
				using (TestItemEvents itemEvents = new TestItemEvents(module))
				{
					OutlookItem mail = outlook.CreateItem(0);
					// ConnectTo returns true once the sink is attached to the item.
					Assert.True(itemEvents.ConnectTo(mail));

					// The Cancel that the BeforeDelete override sets comes back in args[1], which
					// starts false and is asserted true afterwards.
					object[] args = { mail, false };
					mail.Raise("BeforeDelete", args);

					Assert.Equal(new object[] { mail }, itemEvents.Deleted);
					Assert.True((bool)args[1]);
					Disconnect(module);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			}
		}

		[Fact]
		public void OnUpdateOfAnExplorersBarsReachesCommandBarsUpdate()
		{
			const string progId = "ObroVik.Tests.Outlook.CommandBarsUpdate";
			TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			try
			{
				OutlookApplication outlook = new OutlookApplication();
				using (TestOutlookAddinModule module = Connect(outlook, progId))
				{
					int updates = 0;
					module.OutlookEvents.CommandBarsUpdate += delegate { updates++; };

					// One OnUpdate raised on the first explorer's CommandBars must give exactly
					// one CommandBarsUpdate.
					outlook.Explorers[1].CommandBars.Raise("OnUpdate");

					Assert.Equal(1, updates);
					Disconnect(module);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			}
		}

		[Fact]
		public void Outlook2000sExplorerAndItemEventsComeThroughTheOlderSinks()
		{
			const string progId = "ObroVik.Tests.Outlook.Outlook2000";
			TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			try
			{
				// Version 9.0 makes the module use its older event sinks, and the same folder
				// switches and sends must still arrive through them.
				OutlookApplication outlook = new OutlookApplication("9.0");
				using (TestOutlookAddinModule module = Connect(outlook, progId))
				using (TestItemEvents itemEvents = new TestItemEvents(module))
				{
					OutlookNameSpace session = outlook.GetNamespace("MAPI");
					OutlookExplorer explorer = outlook.Explorers[1];
					List<string> switches = new List<string>();
					module.OlExplorerFolderSwitch += delegate(object sender, object window) { switches.Add(((OutlookExplorer)window).CurrentFolder.Name); };
					OutlookItem mail = outlook.CreateItem(0);
					Assert.True(itemEvents.ConnectTo(mail));

					// Switching to Contacts hides the bar and switching back to the Inbox shows
					// it, with both switches recorded in order.
					explorer.CurrentFolder = session.GetDefaultFolder(10);
					Assert.False(IsShown(explorer.CommandBars, TestOutlookAddinModule.ExplorerBarName));
					explorer.CurrentFolder = session.GetDefaultFolder(6);
					Assert.True(IsShown(explorer.CommandBars, TestOutlookAddinModule.ExplorerBarName));
					// No ItemSend handler is attached here; the send reaches
					// TestItemEvents.ProcessSend, which counts it and cancels it, so the mail
					// stays unsent.
					mail.Send();

					Assert.Equal(new string[] { "Contacts", "Inbox" }, switches);
					Assert.Equal(1, itemEvents.Sends);
					Assert.False(mail.Sent);
					Disconnect(module);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			}
		}

		[Fact]
		public void AnItemAddedToAWatchedFolderReachesTheItemsEvents()
		{
			const string progId = "ObroVik.Tests.Outlook.Items";
			TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			try
			{
				OutlookApplication outlook = new OutlookApplication();
				using (TestOutlookAddinModule module = Connect(outlook, progId))
				using (TestItemsEvents inboxEvents = new TestItemsEvents(module))
				using (TestItemsEvents tasksEvents = new TestItemsEvents(module))
				{
					OutlookNameSpace session = outlook.GetNamespace("MAPI");
					OutlookFolder inbox = session.GetDefaultFolder(6);
					OutlookFolder tasks = session.GetDefaultFolder(13);
					// By the folder, and by the default folder's kind.
					Assert.True(inboxEvents.ConnectTo(inbox));
					// Connecting by the olFolderTasks kind resolves to the same folder object that
					// GetDefaultFolder(13) returns, which FolderObj exposes.
					Assert.True(tasksEvents.ConnectTo(OBDELIXOlDefaultFolders.olFolderTasks));
					Assert.Same(tasks, tasksEvents.FolderObj);

					OutlookItem mail = inbox.Items.Add(Type.Missing);
					OutlookItem task = tasks.Items.Add(Type.Missing);
					// After RemoveConnection, the third item added to the inbox is not recorded,
					// so the inbox Added list holds only the first mail and Connected is false.
					inboxEvents.RemoveConnection();
					inbox.Items.Add(Type.Missing);

					Assert.Equal(new object[] { mail }, inboxEvents.Added);
					Assert.Equal(new object[] { task }, tasksEvents.Added);
					Assert.False(inboxEvents.Connected);
					// The namespace above the top folder is no folder, so it cannot be watched.
					Assert.False(inboxEvents.ConnectTo(session));

					Disconnect(module);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			}
		}

		[Fact]
		public void TheOptionsAndFolderPropertiesGetTheAddinsPages()
		{
			const string progId = "ObroVik.Tests.Outlook.Pages";
			TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			try
			{
				OutlookApplication outlook = new OutlookApplication();
				using (TestOutlookAddinModule module = Connect(outlook, progId))
				{
					OutlookNameSpace session = outlook.GetNamespace("MAPI");
					// The option page's ProgID and title are set on the module itself, while
					// folder pages form a separate list, each bound to a folder path.
					module.PageProgID = "ObroVik.Tests.OptionsPage";
					module.PageTitle = "ObroVik Tests";
					OBDELIXOlFolderPage folderPage = new OBDELIXOlFolderPage();
					folderPage.FolderName = @"Personal Folders\Inbox";
					folderPage.PageProgID = "ObroVik.Tests.FolderPage";
					module.FolderPages.Add(folderPage);
					List<object> optionPages = new List<object>();
					List<object> folderPages = new List<object>();
					module.OutlookEvents.OptionPagesAdd += delegate(object sender, object pages) { optionPages.Add(pages); };
					module.OutlookEvents.NamespaceOptionPagesAdd += delegate(object sender, object pages, object folder) { folderPages.Add(folder); };

					// The options dialog gets the module's one page and title, and OptionPagesAdd
					// receives the same pages collection that ShowOptions returns.
					OutlookPropertyPages options = outlook.ShowOptions();
					OutlookPropertyPages inboxPages = session.ShowFolderProperties(session.GetDefaultFolder(6));
					OutlookPropertyPages contactsPages = session.ShowFolderProperties(session.GetDefaultFolder(10));

					Assert.Equal(1, options.Count);
					Assert.Equal("ObroVik.Tests.OptionsPage", options[1]);
					Assert.Equal(new string[] { "ObroVik Tests" }, options.Titles);
					Assert.Equal(new object[] { options }, optionPages);
					// An untitled folder page gets a numbered title; only the named folder gets it.
					Assert.Equal(1, inboxPages.Count);
					Assert.Equal("ObroVik.Tests.FolderPage", inboxPages[1]);
					Assert.Equal(new string[] { "New Page 1" }, inboxPages.Titles);
					Assert.Equal(0, contactsPages.Count);
					// NamespaceOptionPagesAdd fires for each folder whose properties are shown, in
					// order, including Contacts, which gets no page.
					Assert.Equal(new object[] { session.GetDefaultFolder(6), session.GetDefaultFolder(10) }, folderPages);

					Disconnect(module);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, OutlookAddinsKey);
			}
		}

		/// <summary>Connects a new module to Outlook as Outlook loads it at its start-up.</summary>
		private static TestOutlookAddinModule Connect(OutlookApplication outlook, string progId)
		{
			TestOutlookAddinModule module = new TestOutlookAddinModule();
			// Start receives the application and the test's ProgID. The module is returned
			// started, and the caller's using disposes it.
			module.Start(outlook, progId);
			return module;
		}

		/// <summary>Disconnects the module as Outlook does when it shuts down; the module must have had no error.</summary>
		private static void Disconnect(TestOutlookAddinModule module)
		{
			module.Stop();
			Assert.Empty(module.Errors);
		}

		/// <summary>
		/// Lists the name of every bar, in the collection's enumeration order, so tests can check
		/// for a name without indexing a bar that may be absent.
		/// </summary>
		private static List<string> BarNames(CommandBarsModel commandBars)
		{
			List<string> names = new List<string>();
			foreach (CommandBar bar in commandBars)
				names.Add(bar.Name);
			return names;
		}

		/// <summary>True when the window's command bars have a bar of the name and it is shown.</summary>
		private static bool IsShown(CommandBarsModel commandBars, string name)
		{
			// The name check comes first, so the indexer is only reached for a bar that exists.
			return BarNames(commandBars).Contains(name) && commandBars[name].Visible;
		}
	}

	/// <summary>
	/// An Outlook add-in module: an explorer bar for mail folders and an inspector bar for mail items,
	/// each with a button, and the Outlook events, on its container.
	/// </summary>
	[ProgId("ObroVik.Tests.TestOutlookAddinModule")]
	public class TestOutlookAddinModule : TestAddinModuleBase
	{
		/// <summary>
		/// The tests look both bars up by these names in each window's CommandBars.
		/// </summary>
		public const string ExplorerBarName = "ObroVik Tests Explorer";
		public const string InspectorBarName = "ObroVik Tests Inspector";
		public readonly OBDELIXOutlookAppEvents OutlookEvents;

		public TestOutlookAddinModule()
		{
			// Every bar, button and the events component is created on the container from
			// GetContainer().
			OBDELIXOlExplorerCommandBar explorerBar = new OBDELIXOlExplorerCommandBar(GetContainer());
			explorerBar.CommandBarName = ExplorerBarName;
			// Each bar and each button gets its own fixed tag string, different from all the
			// others.
			explorerBar.CommandBarTag = "3f6b2d9e-0c41-4a7e-9b15-7e2c8d4a6f01";
			// Limits the bar to explorers on mail folders; the explorer tests check this by
			// switching between Inbox and Contacts.
			explorerBar.ItemTypes = OBDELIXOlExplorerItemTypes.olMailItem;
			explorerBar.Temporary = true;
			OBDELIXCommandBarButton explorerButton = new OBDELIXCommandBarButton(GetContainer());
			explorerButton.Caption = "Explorer Button";
			explorerButton.ControlTag = "a81c4e7f-2b3d-4f60-8e19-5c7d2a9b0e34";
			// The button becomes the bar's Controls[1], whose caption the tests read back.
			explorerBar.Controls.Add(explorerButton);

			OBDELIXOlInspectorCommandBar inspectorBar = new OBDELIXOlInspectorCommandBar(GetContainer());
			inspectorBar.CommandBarName = InspectorBarName;
			inspectorBar.CommandBarTag = "c4d97a12-6e85-4b3f-a0d2-91f3e6b8c757";
			inspectorBar.ItemTypes = OBDELIXOlInspectorItemTypes.olMail;
			inspectorBar.Temporary = true;
			OBDELIXCommandBarButton inspectorButton = new OBDELIXCommandBarButton(GetContainer());
			inspectorButton.Caption = "Inspector Button";
			inspectorButton.ControlTag = "5e0f8b63-d71a-4c29-b4e6-0a2c7f9d1e88";
			inspectorBar.Controls.Add(inspectorButton);

			// Kept in a public field so that tests can attach ItemSend, CommandBarsUpdate and
			// option-page handlers to it.
			OutlookEvents = new OBDELIXOutlookAppEvents(GetContainer());
			AddinName = "ObroVik Outlook Tests";
			// The module declares Outlook as its only host.
			SupportedApps = OBDELIXOfficeHostApp.ohaOutlook;
		}
	}

	/// <summary>
	/// Watches one item: records the items its BeforeDelete names and counts its sends, cancelling
	/// both.
	/// </summary>
	public class TestItemEvents : OBDELIXOutlookItemEvents
	{
		/// <summary>
		/// Filled by BeforeDelete, in the order the deletes arrive.
		/// </summary>
		public readonly List<object> Deleted = new List<object>();
		public int Sends;

		public TestItemEvents(OBDELIXAddinModule module)
			: base(module)
		{
		}

		/// <summary>
		/// Records every item and cancels every delete; the cancel reaches the caller's argument
		/// array.
		/// </summary>
		public override void BeforeDelete(object item, OBDELIXCancelEventArgs e)
		{
			Deleted.Add(item);
			e.Cancel = true;
		}

		/// <summary>
		/// Counts every send and cancels each one, so a mail sent while this sink is connected
		/// stays unsent.
		/// </summary>
		public override void ProcessSend(OBDELIXCancelEventArgs e)
		{
			Sends++;
			e.Cancel = true;
		}

		/// <summary>
		/// The remaining item events are accepted with empty bodies and nothing recorded.
		/// </summary>
		public override void ProcessAttachmentAdd(object attachment) {}
		public override void ProcessAttachmentRead(object attachment) {}
		public override void ProcessBeforeAttachmentSave(object attachment, OBDELIXCancelEventArgs e) {}
		public override void ProcessBeforeCheckNames(OBDELIXCancelEventArgs e) {}
		public override void ProcessClose(OBDELIXCancelEventArgs e) {}
		public override void ProcessCustomAction(object action, object response, OBDELIXCancelEventArgs e) {}
		public override void ProcessCustomPropertyChange(string name) {}
		public override void ProcessForward(object forward, OBDELIXCancelEventArgs e) {}
		public override void ProcessOpen(OBDELIXCancelEventArgs e) {}
		public override void ProcessPropertyChange(string name) {}
		public override void ProcessRead() {}
		public override void ProcessReply(object response, OBDELIXCancelEventArgs e) {}
		public override void ProcessReplyAll(object response, OBDELIXCancelEventArgs e) {}
		public override void ProcessWrite(OBDELIXCancelEventArgs e) {}
	}

	/// <summary>
	/// Watches the items of one folder and records the items added.
	/// </summary>
	public class TestItemsEvents : OBDELIXOutlookItemsEvents
	{
		/// <summary>
		/// Filled by ProcessItemAdd, and only while the sink is connected to a folder.
		/// </summary>
		public readonly List<object> Added = new List<object>();

		public TestItemsEvents(OBDELIXAddinModule module)
			: base(module)
		{
		}

		public override void ProcessItemAdd(object item)
		{
			Added.Add(item);
		}

		/// <summary>
		/// Changes and removals are received but not recorded.
		/// </summary>
		public override void ProcessItemChange(object item)
		{
		}

		public override void ProcessItemRemove()
		{
		}
	}
}
