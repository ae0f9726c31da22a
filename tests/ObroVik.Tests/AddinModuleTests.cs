using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Extensibility;
using Microsoft.Win32;
using ObroVik.MSO;
using OfficeStubs;
using Xunit;

namespace ObroVik.Tests
{
	/// <summary>
	/// The add-in module as the stand-in Word runs it: OnConnection, OnStartupComplete, OnBeginShutdown,
	/// OnDisconnection. Each test uses an add-in ProgID of its own and deletes the add-in's registry key.
	/// </summary>
	public class AddinModuleTests
	{
		private const string WordAddinsKey = @"Software\Microsoft\Office\Word\AddIns\";

		[Fact]
		public void TheLifeCycleRaisesTheEventsInOrderAndRegistersTheAddin()
		{
			const string progId = "ObroVik.Tests.LifeCycle";
			TestAddinModuleBase.DeleteAddinKey(progId, WordAddinsKey);
			try
			{
				List<string> first = RunLifeCycle(progId);

				Assert.Equal(new string[] { "AddinInitialize smFirstStart", "AddinStartupComplete", "Word Startup", "AddinBeginShutdown", "AddinFinalize" }, first);
				using (RegistryKey key = Registry.CurrentUser.OpenSubKey(WordAddinsKey + progId))
				{
					Assert.Equal(TestAddinModule.FriendlyName, key.GetValue("FriendlyName"));
					Assert.Equal(TestAddinModule.DescriptionText, key.GetValue("Description"));
					Assert.Equal(3, key.GetValue("LoadBehavior"));
					Assert.Equal("Normal", key.GetValue("OBDELIXStartMode"));
				}
				// The next start is a normal one.
				Assert.Equal("AddinInitialize smNormal", RunLifeCycle(progId)[0]);
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, WordAddinsKey);
			}
		}

		[Fact]
		public void AModuleGetsTheCommandBarOfItsAdditionalModule()
		{
			const string progId = "ObroVik.Tests.AdditionalModule";
			TestAddinModuleBase.DeleteAddinKey(progId, WordAddinsKey);
			try
			{
				using (TestAddinModule module = new TestAddinModule())
				{
					// The item made as the designer makes it, on the module's container.
					OBDELIXAddinAdditionalModuleItem item = new OBDELIXAddinAdditionalModuleItem(module.GetContainer());
					item.ModuleProgID = TestAdditionalModule.ProgId;
					module.Modules.Add(item);

					// Connected after Word's start-up: the module runs its start-up work itself.
					module.Start(new WordApplication(), progId, ext_ConnectMode.ext_cm_AfterStartup);

					Assert.IsType<TestAdditionalModule>(item.Module);
					Assert.Equal(OBDELIXConnectMode.obdelix_cm_AfterStartup, module.ConnectMode);
					Assert.Equal(2, module.CommandBarsCount);
					Assert.True(module.CommandBarByName(TestAdditionalModule.BarName).IsConnected);
					Assert.NotNull(module.FindCommandBarObj(TestAdditionalModule.BarName));
					Assert.NotNull(module.FindCommandBarObj(TestAddinModule.BarName));

					module.Stop(ext_DisconnectMode.ext_dm_UserClosed);

					// The additional module's bar is temporary and goes with the add-in; the module's own stays.
					Assert.Equal(OBDELIXDisconnectMode.obdelix_dm_UserClosed, module.DisconnectMode);
					Assert.Null(module.FindCommandBarObj(TestAdditionalModule.BarName));
					Assert.NotNull(module.FindCommandBarObj(TestAddinModule.BarName));
					Assert.Empty(module.Errors);

					// The container disposes the item, which leaves the module's list and disposes its module.
					bool disposed = false;
					item.Module.Disposed += delegate { disposed = true; };
					module.GetContainer().Dispose();
					Assert.Empty(module.Modules);
					Assert.True(disposed);
				}
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, WordAddinsKey);
			}
		}

		[Fact]
		public void AnExceptionOfAHandlerReachesOnError()
		{
			const string progId = "ObroVik.Tests.Error";
			TestAddinModuleBase.DeleteAddinKey(progId, WordAddinsKey);
			try
			{
				Exception thrown = new InvalidOperationException("The handler failed.");
				List<string> events = RunLifeCycle(progId, delegate(TestAddinModule module)
				{
					module.AddinInitialize += delegate { throw thrown; };
				});

				// The module went on with its start-up.
				Assert.Contains("AddinStartupComplete", events);
				Assert.Contains("Error The handler failed.", events);
			}
			finally
			{
				TestAddinModuleBase.DeleteAddinKey(progId, WordAddinsKey);
			}
		}

		[Fact]
		public void TheFinalizerOfAModuleNotDisposedLeavesItsComponents()
		{
			IComponent bar = AbandonedModulesComponent();
			GC.Collect();
			GC.WaitForPendingFinalizers();

			// Only Dispose tears the module down: on the finalizer thread its components stay as they are.
			Assert.NotNull(bar.Site);
		}

		/// <summary>A component of a module that is then left to the garbage collector.</summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static IComponent AbandonedModulesComponent()
		{
			return new TestAddinModule().GetContainer().Components[0];
		}

		/// <summary>
		/// Runs a module through Word's calls and returns the events it raised, errors included.
		/// </summary>
		private static List<string> RunLifeCycle(string progId, Action<TestAddinModule> setUp = null)
		{
			List<string> events = new List<string>();
			using (TestAddinModule module = new TestAddinModule())
			{
				module.AddinInitialize += delegate { events.Add("AddinInitialize " + module.StartMode); };
				module.AddinStartupComplete += delegate { events.Add("AddinStartupComplete"); };
				module.WordEvents.Startup += delegate { events.Add("Word Startup"); };
				module.AddinBeginShutdown += delegate { events.Add("AddinBeginShutdown"); };
				module.AddinFinalize += delegate { events.Add("AddinFinalize"); };
				if (setUp != null)
					setUp(module);

				module.Start(new WordApplication(), progId);
				module.Stop();

				foreach (Exception error in module.Errors)
					events.Add("Error " + error.Message);
			}
			return events;
		}
	}

	/// <summary>
	/// A Word add-in module as the wizard makes one: a command bar and the Word events on its container.
	/// </summary>
	[ProgId("ObroVik.Tests.TestAddinModule")]
	public class TestAddinModule : TestAddinModuleBase
	{
		public const string FriendlyName = "ObroVik Tests";
		public const string DescriptionText = "The add-in module of the tests";
		public const string BarName = "ObroVik Tests";
		public readonly OBDELIXWordAppEvents WordEvents;

		public TestAddinModule()
		{
			OBDELIXCommandBar bar = new OBDELIXCommandBar(GetContainer());
			bar.CommandBarName = BarName;
			bar.CommandBarTag = "5d0c7e2a-61b4-4f0e-9a3d-8c2b1f4e6a70";
			bar.SupportedApps = OBDELIXOfficeHostApp.ohaWord;
			WordEvents = new OBDELIXWordAppEvents(GetContainer());
			AddinName = FriendlyName;
			Description = DescriptionText;
			SupportedApps = OBDELIXOfficeHostApp.ohaWord;
		}
	}

	/// <summary>
	/// An additional module with one temporary Word command bar, found by its ProgID in this assembly.
	/// </summary>
	[ProgId(TestAdditionalModule.ProgId)]
	public class TestAdditionalModule : OBDELIXAddinAdditionalModule
	{
		public const string ProgId = "ObroVik.Tests.TestAdditionalModule";
		public const string BarName = "ObroVik Tests Extra";
		private IContainer components;

		public TestAdditionalModule()
		{
			OBDELIXCommandBar bar = new OBDELIXCommandBar(GetContainer());
			bar.CommandBarName = BarName;
			bar.CommandBarTag = "9e4a1b7c-3d28-4c5f-b06e-1f7d2a8c3e91";
			bar.SupportedApps = OBDELIXOfficeHostApp.ohaWord;
			bar.Temporary = true;
		}

		public override IContainer GetContainer()
		{
			if (components == null)
				components = new Container();
			return components;
		}
	}
}
