// Stand-in for the Office host: the Word application object (Microsoft.Office.Interop.Word._Application),
// with its documents, command bars, Normal template and the events of ApplicationEvents2/3.
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Word = Microsoft.Office.Interop.Word;

namespace OfficeStubs
{
	/// <summary>
	/// Stand-in Word: answers by name (Type.InvokeMember) what add-ins ask of Word, and is the
	/// connection-point container of Word's application events (ApplicationEvents2 and
	/// ApplicationEvents3). Starts with one blank document and the built-in bars "Menu Bar"
	/// (popups "&amp;File" 30002 with "&amp;Close" 106, "&amp;Tools" 30007 with "&amp;Options..." 522) and
	/// "Standard" ("&amp;New Blank Document" 2520, "&amp;Open..." 23, "&amp;Save" 3).
	/// </summary>
	public class WordApplication : ConnectionPointContainer, Word._Application
	{
		#region Fields

		/// <summary>Word's error for a command that needs an open document (4248).</summary>
		private const int NoDocumentOpen = unchecked((int)0x800A1098);

		private readonly CommandBarsModel commandBars = new CommandBarsModel();
		private readonly WordTemplate normalTemplate = new WordTemplate(@"C:\Documents and Settings\User\Application Data\Microsoft\Templates\Normal.dot");
		private readonly WordDocuments documents;
		private readonly string version;

		#endregion

		#region Constructors

		/// <summary>
		/// Starts the stand-in Word of the given version ("11.0", Word 2003, by default; "9.0" for Word
		/// 2000, whose events come through ApplicationEvents2) with one blank document ("Document1") and
		/// its built-in bars.
		/// </summary>
		public WordApplication(string version = "11.0")
			: base("000209FE-0000-0000-C000-000000000046", "00020A00-0000-0000-C000-000000000046")
		{
			this.version = version;
			CommandBarModel menuBar = commandBars.AddBuiltIn("Menu Bar", MsoBarPosition.msoBarMenuBar);
			CommandBarPopupModel file = (CommandBarPopupModel)menuBar.ControlsModel.AddBuiltIn(MsoControlType.msoControlPopup, 30002, "&File");
			((CommandBarModel)file.CommandBar).ControlsModel.AddBuiltIn(MsoControlType.msoControlButton, 106, "&Close");
			CommandBarPopupModel tools = (CommandBarPopupModel)menuBar.ControlsModel.AddBuiltIn(MsoControlType.msoControlPopup, 30007, "&Tools");
			((CommandBarModel)tools.CommandBar).ControlsModel.AddBuiltIn(MsoControlType.msoControlButton, 522, "&Options...");
			CommandBarModel standard = commandBars.AddBuiltIn("Standard", MsoBarPosition.msoBarTop);
			standard.ControlsModel.AddBuiltIn(MsoControlType.msoControlButton, 2520, "&New Blank Document");
			standard.ControlsModel.AddBuiltIn(MsoControlType.msoControlButton, 23, "&Open...");
			standard.ControlsModel.AddBuiltIn(MsoControlType.msoControlButton, 3, "&Save");
			documents = new WordDocuments(this);
			documents.Create();
		}

		#endregion

		#region Properties

		/// <summary>"Microsoft Word".</summary>
		public string Name
		{
			get { return "Microsoft Word"; }
		}

		/// <summary>The version Word was started with ("11.0": Word 2003, whose events come through ApplicationEvents3).</summary>
		public string Version
		{
			get { return version; }
		}

		/// <summary>Word's command bars.</summary>
		public CommandBarsModel CommandBars
		{
			get { return commandBars; }
		}

		/// <summary>The open documents.</summary>
		public WordDocuments Documents
		{
			get { return documents; }
		}

		/// <summary>The active document; COMException (Word error 4248) when no document is open.</summary>
		public WordDocument ActiveDocument
		{
			get
			{
				if (documents.Active == null)
					throw new COMException("This command is not available because no document is open.", NoDocumentOpen);
				return documents.Active;
			}
		}

		/// <summary>The selection in the active document; COMException (Word error 4248) when no document is open.</summary>
		public Word.Selection Selection
		{
			get { return new WordSelection(ActiveDocument); }
		}

		/// <summary>The Normal template.</summary>
		public WordTemplate NormalTemplate
		{
			get { return normalTemplate; }
		}

		#endregion

		#region Methods

		/// <summary>
		/// Deletes an item from a template; for Object 2 (wdOrganizerObjectCommandBars) the command
		/// bar of that name, when there is one (the stand-in keeps all bars in its one template, Normal).
		/// </summary>
		public void OrganizerDelete(string Source, string Name, int Object)
		{
			if (Object != 2)
				return;
			foreach (CommandBarModel bar in commandBars)
				if (string.Equals(bar.Name, Name, System.StringComparison.OrdinalIgnoreCase))
					bar.Delete();
		}

		/// <summary>Quits Word: raises Quit.</summary>
		public void Quit()
		{
			Raise("Quit");
		}

		#endregion
	}
}
