using Siemens.Automation.FrameApplication;

namespace Siemens.Welrator.Hmi.WinCCIDB.Views
{
	/// <summary>
	/// Starter
	/// </summary>
	public class GraphicalLinksViewStarter : CommonControls.Common.ViewStarterBase
	{
		private static IViewFrame s_GraphicalViewFrame;
        internal static IViewFrame GraphicalViewFrame
		{
			get { return s_GraphicalViewFrame; }
		}

		/// <summary>
		/// Inits an <see cref="GraphicalLinks">object tree</see> of <see cref="Automation.ObjectFrame.ICoreObject"/>
		/// </summary>
		public override System.Windows.Forms.Control Control
		{
			get
			{
				// The control is built on first access and reused afterwards, giving one control
				// per starter.
				if (ViewUserControl == null)
				{
					this.ViewUserControl = new GraphicalLinks(this.BaseCoreObject, this.WorkingContext);
				}
				return ViewUserControl;
			}
		}

		/// <summary>
		/// Set static instance for projectview configuration
		/// </summary>
		public override IViewFrame ViewFrame
		{
			get
			{
				return base.ViewFrame;
			}
			set
			{
				base.ViewFrame = value;
				// Every starter shares this static copy, so it holds the frame assigned last,
				// whichever instance assigned it.
				s_GraphicalViewFrame = value;
			}
		}
	}
}
