using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using ObroVik.MSO;
using OfficeStubs;
using Xunit;

namespace ObroVik.Tests
{
	/// <summary>
	/// Each host's events reach the add-in: a module is connected to a stand-in host and started as
	/// the host does it, the host raises its events, and the module's events component of that host
	/// hands them to its handlers (Access, which has no events, is polled by the module's timer).
	/// The add-in's registry keys are deleted before and after each test.
	/// </summary>
	public class HostEventsTests : IDisposable
	{
		/// <summary>The add-in keys of all hosts, under which the module records itself.</summary>
		private static readonly string[] AddinKeys = {
			@"Software\Microsoft\Office\Excel\AddIns\", @"Software\Microsoft\Office\Word\AddIns\",
			@"Software\Microsoft\Office\PowerPoint\AddIns\", @"Software\Microsoft\Office\Access\AddIns\",
			@"Software\Microsoft\Office\MS Project\AddIns\", @"Software\Microsoft\Office\FrontPage\AddIns\",
			@"Software\Microsoft\Office\Publisher\AddIns\", @"Software\Microsoft\MapPoint\AddIns\",
			@"Software\Microsoft\Visio\AddIns\" };

		public HostEventsTests()
		{
			TestAddinModuleBase.DeleteAddinKey(HostEventsTestModule.ProgId, AddinKeys);
		}

		public void Dispose()
		{
			TestAddinModuleBase.DeleteAddinKey(HostEventsTestModule.ProgId, AddinKeys);
		}

		[Fact]
		public void WordHandsOnItsDocumentsAndTakesBackTheCancelOfDocumentBeforeClose()
		{
			WordApplication word = new WordApplication();
			List<object> events = new List<object>();
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				OBDELIXWordAppEvents wordEvents = module.Events<OBDELIXWordAppEvents>();
				wordEvents.NewDocument += (sender, hostObj) => events.Add(hostObj);
				wordEvents.DocumentBeforeClose += (sender, e) => { events.Add(e.HostObj); e.Cancel = true; };
				module.Start(word, HostEventsTestModule.ProgId);

				WordDocument added = word.Documents.Add();
				added.Close();
				Stop(module, word);

				// The blank document open before the add-in is handed on as new at start-up.
				Assert.Equal(new object[] { word.Documents[1], added, added }, events);
				Assert.Equal(2, word.Documents.Count);
			}
		}

		[Fact]
		public void Word2000sEventsComeThroughApplicationEvents2AndTheCancelReachesWord()
		{
			WordApplication word = new WordApplication("9.0");
			List<object> events = new List<object>();
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				module.Events<OBDELIXWordAppEvents>().DocumentBeforeClose += (sender, e) => { events.Add(e.HostObj); e.Cancel = true; };
				module.Start(word, HostEventsTestModule.ProgId);

				WordDocument document = word.Documents[1];
				document.Close();
				Stop(module, word);

				Assert.Equal(new object[] { document }, events);
				Assert.Equal(1, word.Documents.Count);
			}
		}

		[Fact]
		public void ExcelHandsOnItsOpenWorkbookAndItsEvents()
		{
			ExcelApplication excel = new ExcelApplication();
			ExcelWorkbook book = excel.ActiveWorkbook;
			ExcelWorksheet sheet = book.Worksheets[0];
			object range = new object();
			List<object> events = new List<object>();
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				OBDELIXExcelAppEvents excelEvents = module.Events<OBDELIXExcelAppEvents>();
				excelEvents.NewWorkbook += (sender, hostObj) => events.Add(hostObj);
				excelEvents.WindowActivate += (sender, hostObj, relatedObj) => events.Add(relatedObj);
				excelEvents.SheetChange += (sender, hostObj, relatedObj) => { events.Add(hostObj); events.Add(relatedObj); };
				excelEvents.WorkbookBeforeClose += (sender, e) => { events.Add(e.HostObj); e.Cancel = true; };
				module.Start(excel, HostEventsTestModule.ProgId);

				excel.Raise("SheetChange", sheet, range);
				object[] args = { book, false };
				excel.Raise("WorkbookBeforeClose", args);
				Stop(module, excel);

				// The workbook open before the add-in is handed on as new, in its window, at start-up.
				Assert.Equal(new object[] { book, excel.ActiveWindow, sheet, range, book }, events);
				Assert.True((bool)args[1]);
			}
		}

		[Fact]
		public void ASheetsAndAChartsOwnEventsReachTheirWorksheetEvents()
		{
			ExcelApplication excel = new ExcelApplication();
			ExcelWorksheet sheet = excel.ActiveWorkbook.Worksheets[0];
			ExcelChart chart = excel.ActiveWorkbook.Charts[0];
			object range = new object();
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				module.Start(excel, HostEventsTestModule.ProgId);
				using (HostEventsWorksheetEvents sheetEvents = new HostEventsWorksheetEvents(module), chartEvents = new HostEventsWorksheetEvents(module))
				{
					// Each connects to the events of its kind (told by QueryInterface for _Worksheet or
					// _Chart): the sheet has no chart events and the chart no sheet events.
					Assert.True(sheetEvents.ConnectTo(sheet));
					Assert.True(chartEvents.ConnectTo(chart));

					sheet.Raise("Change", range);
					object[] args = { false };
					chart.Raise("BeforeRightClick", args);

					Assert.Same(range, Assert.Single(sheetEvents.Changes));
					Assert.True((bool)args[0]);
				}
				Assert.Equal(0, sheet.SinkCount + chart.SinkCount);
				Stop(module, excel);
			}
		}

		[Theory]
		[InlineData(typeof(PowerPointApplication), typeof(OBDELIXPowerPointAppEvents), "PresentationOpen", "PresentationBeforeSave")]
		[InlineData(typeof(ProjectApplication), typeof(OBDELIXProjectAppEvents), "NewProject", "ProjectBeforeClose")]
		[InlineData(typeof(VisioApplication), typeof(OBDELIXVisioAppEvents), "DocumentOpened", "QueryCancelDocumentClose")]
		[InlineData(typeof(PublisherApplication), typeof(OBDELIXPublisherAppEvents), "DocumentOpen", "DocumentBeforeClose")]
		[InlineData(typeof(FrontPageApplication), typeof(OBDELIXFrontPageAppEvents), "OnWebOpen", "OnWebClose")]
		public void AHostsEventsReachItsEventsComponent(Type hostType, Type eventsType, string openEvent, string beforeCloseEvent)
		{
			OfficeApplication host = (OfficeApplication)Activator.CreateInstance(hostType);
			object document = new object();
			List<object> events = new List<object>();
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				// The components name their events as the host does.
				Component hostEvents = module.Events(eventsType);
				hostEvents.GetType().GetEvent(openEvent).AddEventHandler(hostEvents,
					new OBDELIXHostActiveObject_EventHandler((sender, hostObj) => events.Add(hostObj)));
				hostEvents.GetType().GetEvent(beforeCloseEvent).AddEventHandler(hostEvents,
					new OBDELIXHostBeforeAction_EventHandler((sender, e) => { events.Add(e.HostObj); e.Cancel = true; }));
				module.Start(host, HostEventsTestModule.ProgId);

				host.Raise(openEvent, document);
				object[] args = { document, false };
				host.Raise(beforeCloseEvent, args);
				Stop(module, host);

				Assert.Equal(new object[] { document, document }, events);
				Assert.True((bool)args[1]);
			}
		}

		[Fact]
		public void MapPointHandsOnItsEventsAndRemovesTheModulesCommandsAtShutdown()
		{
			MapPointApplication mapPoint = new MapPointApplication();
			List<bool> saveAsUI = new List<bool>();
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				module.Events<OBDELIXMapPointAppEvents>().BeforeSave += (sender, e) => { saveAsUI.Add(e.SaveAsUI); e.Cancel = true; };
				module.Start(mapPoint, HostEventsTestModule.ProgId);

				object[] args = { true, false };
				mapPoint.Raise("BeforeSave", args);
				Stop(module, mapPoint);

				Assert.Equal(new bool[] { true }, saveAsUI);
				Assert.True((bool)args[1]);
				Assert.Same(module, Assert.Single(mapPoint.RemovedCommandTargets));
			}
			// MapPoint's start does not go through Install; the first start is stored as done all the same.
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\MapPoint\AddIns\" + HostEventsTestModule.ProgId))
				Assert.Equal("Normal", key.GetValue("OBDELIXStartMode"));
		}

		[Fact]
		public void AccessIsPolledForItsDatabaseAndItsCurrentObject()
		{
			AccessApplication access = new AccessApplication();
			List<string> events = new List<string>();
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				OBDELIXAccessAppEvents accessEvents = module.Events<OBDELIXAccessAppEvents>();
				accessEvents.OpenDatabase += (sender, e) => events.Add("OpenDatabase");
				accessEvents.CurrentObjectChanged += (sender, name, objType, objState) => events.Add(name + " " + objType + " " + objState);
				accessEvents.CloseDatabase += (sender, e) => events.Add("CloseDatabase");
				module.Start(access, HostEventsTestModule.ProgId);

				access.OpenCurrentDatabase(@"C:\Data\Orders.mdb");
				WaitFor(() => events.Count == 1);
				// The module's bars are set up for each database.
				Assert.True(HasBar(access.CommandBars));
				access.OpenObject(2, "Customers");
				WaitFor(() => events.Count == 2);
				access.CloseCurrentDatabase();
				WaitFor(() => events.Count == 3);
				Stop(module, access);

				Assert.Equal(new string[] { "OpenDatabase", "Customers obdelixAcForm acObjStateOpen", "CloseDatabase" }, events);
			}
		}

		[Fact]
		public void AccessIsPolledOnAfterATickThatThrows()
		{
			AccessApplication access = new AccessApplication();
			List<string> events = new List<string>();
			Exception thrown = new InvalidOperationException("The handler failed.");
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				OBDELIXAccessAppEvents accessEvents = module.Events<OBDELIXAccessAppEvents>();
				accessEvents.OpenDatabase += (sender, e) =>
				{
					if (!events.Contains("Failed"))
					{
						events.Add("Failed");
						throw thrown;
					}
					events.Add("OpenDatabase");
				};
				accessEvents.CurrentObjectChanged += (sender, name, objType, objState) => events.Add(name);
				// The add-in's error handler passes the handler's exception on, out of the tick.
				module.OnError += e => { if (e.Exception == thrown) throw thrown; };
				module.Start(access, HostEventsTestModule.ProgId);

				access.OpenCurrentDatabase(@"C:\Data\Orders.mdb");
				Assert.Same(thrown, Assert.Throws<InvalidOperationException>(() => WaitFor(() => false)));
				// Windows' timer ticks on after a tick that threw; Mono's stays busy, and is freed here as
				// Windows does.
				System.Windows.Forms.Timer timer = (System.Windows.Forms.Timer)typeof(OBDELIXAddinModule)
					.GetField("acsTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(module);
				typeof(System.Windows.Forms.Timer).GetField("Busy", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(timer, false);
				// The next ticks poll again: the database is opened and its current object seen.
				access.OpenObject(2, "Customers");
				WaitFor(() => events.Count == 3);
				module.Stop();

				Assert.Equal(new string[] { "Failed", "OpenDatabase", "Customers" }, events);
				Assert.Same(thrown, Assert.Single(module.Errors));
			}
		}

		[Theory]
		[InlineData(typeof(ExcelApplication), true)]
		[InlineData(typeof(ProjectApplication), false)]
		public void TheModulesBarGoesIntoTheHostsItSupports(Type hostType, bool supported)
		{
			OfficeApplication host = (OfficeApplication)Activator.CreateInstance(hostType);
			using (HostEventsTestModule module = new HostEventsTestModule())
			{
				module.Start(host, HostEventsTestModule.ProgId);
				Assert.Equal(supported, HasBar(host.CommandBars));
				Stop(module, host);
			}
		}

		/// <summary>
		/// Shuts the module down, as the host does on its shutdown; the module must have had no error
		/// and must have left the host's events.
		/// </summary>
		private static void Stop(HostEventsTestModule module, ConnectionPointContainer host)
		{
			module.Stop();
			Assert.Empty(module.Errors);
			Assert.Equal(0, host.SinkCount);
		}

		/// <summary>
		/// Runs the thread's message loop, where the module's Windows Forms timer ticks, until the
		/// condition holds or 5 seconds have passed.
		/// </summary>
		private static void WaitFor(Func<bool> condition)
		{
			Stopwatch watch = Stopwatch.StartNew();
			while (!condition() && watch.Elapsed < TimeSpan.FromSeconds(5))
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		private static bool HasBar(CommandBarsModel bars)
		{
			foreach (CommandBarModel bar in bars)
				if (bar.Name == HostEventsTestModule.BarName)
					return true;
			return false;
		}
	}

	/// <summary>
	/// An add-in module with the events component of every host on its container, and a command bar
	/// for Excel, PowerPoint and Access only.
	/// </summary>
	[ProgId(HostEventsTestModule.ProgId)]
	public class HostEventsTestModule : TestAddinModuleBase
	{
		public const string ProgId = "ObroVik.Tests.HostEvents";
		public const string BarName = "ObroVik Host Events";

		public HostEventsTestModule()
		{
			new OBDELIXWordAppEvents(GetContainer());
			new OBDELIXExcelAppEvents(GetContainer());
			new OBDELIXPowerPointAppEvents(GetContainer());
			new OBDELIXProjectAppEvents(GetContainer());
			new OBDELIXVisioAppEvents(GetContainer());
			new OBDELIXPublisherAppEvents(GetContainer());
			new OBDELIXMapPointAppEvents(GetContainer());
			new OBDELIXFrontPageAppEvents(GetContainer());
			new OBDELIXAccessAppEvents(GetContainer());
			OBDELIXCommandBar bar = new OBDELIXCommandBar(GetContainer());
			bar.CommandBarName = BarName;
			bar.CommandBarTag = "3f6b2d84-9c1e-4a57-b0d2-6e8a4c1f7b39";
			bar.SupportedApps = OBDELIXOfficeHostApp.ohaExcel | OBDELIXOfficeHostApp.ohaPowerPoint | OBDELIXOfficeHostApp.ohaAccess;
			AddinName = "ObroVik Host Events Tests";
			SupportedApps = OBDELIXOfficeHostApp.ohaExcel | OBDELIXOfficeHostApp.ohaWord | OBDELIXOfficeHostApp.ohaPowerPoint
				| OBDELIXOfficeHostApp.ohaAccess | OBDELIXOfficeHostApp.ohaProject | OBDELIXOfficeHostApp.ohaFrontPage
				| OBDELIXOfficeHostApp.ohaMapPoint | OBDELIXOfficeHostApp.ohaVisio | OBDELIXOfficeHostApp.ohaPublisher;
		}

		/// <summary>The module's events component of the given type.</summary>
		public Component Events(Type type)
		{
			foreach (Component component in GetContainer().Components)
				if (type.IsInstanceOfType(component))
					return component;
			return null;
		}

		/// <summary>The module's events component of type T.</summary>
		public T Events<T>() where T : Component
		{
			return (T)Events(typeof(T));
		}
	}

	/// <summary>
	/// The events of one Excel sheet or chart: records the targets of Change and cancels a right click.
	/// </summary>
	public class HostEventsWorksheetEvents : OBDELIXExcelWorksheetEvents
	{
		public readonly List<object> Changes = new List<object>();

		public HostEventsWorksheetEvents(OBDELIXAddinModule module)
			: base(module)
		{
		}

		public override void ProcessChange(object target) { Changes.Add(target); }
		public override void ProcessBeforeRightClick(object target, OBDELIXCancelEventArgs e) { e.Cancel = true; }
		public override void ProcessSelectionChange(object target) { }
		public override void ProcessBeforeDoubleClick(object target, int elementID, int arg1, int arg2, OBDELIXCancelEventArgs e) { }
		public override void ProcessActivate() { }
		public override void ProcessDeactivate() { }
		public override void ProcessCalculate() { }
		public override void ProcessFollowHyperlink(object target) { }
		public override void ProcessPivotTableUpdate(object target) { }
		public override void ProcessResize() { }
		public override void ProcessMouseDown(int button, int shift, int x, int y) { }
		public override void ProcessMouseUp(int button, int shift, int x, int y) { }
		public override void ProcessMouseMove(int button, int shift, int x, int y) { }
		public override void ProcessDragPlot() { }
		public override void ProcessDragOver() { }
		public override void ProcessSelect(int elementID, int arg1, int arg2) { }
		public override void ProcessSeriesChange(int seriesIndex, int pointIndex) { }
	}
}
