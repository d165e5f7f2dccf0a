// Stand-in for the host framework's frame application (Siemens.Automation.FrameApplication*): view frames, editor frame
// groups, active editor.
using System;
using Siemens.Automation.ObjectFrame;

namespace Siemens.Automation.FrameApplication
{
    public interface IFrame
    {
        void Activate(bool activate);
    }

    public interface IViewFrame : IFrame
    {
        bool CanActivate { get; }
        object View { get; }
    }

    public interface IView
    {
        IViewFrame ViewFrame { get; }
    }

    public interface IActiveView
    {
        IView ActiveView { get; }
    }

    public interface IEditorFrameGroup
    {
        object Show(string viewId, ICoreObject coreObject);
        void EndInit();
    }
}

namespace Siemens.Automation.FrameApplication.ViewManager
{
    /// <summary>The command bar of a view frame.</summary>
    public class ViewBlock
    {
        private readonly IViewFrame m_Frame;
        public ViewBlock(IViewFrame frame) { m_Frame = frame; }

        /// <summary>Raised when a frame asks the host to query its commands' state again.</summary>
        public static event EventHandler ToolbarUpdateRequested;

        public void UpdateToolbar()
        {
            if (ToolbarUpdateRequested != null)
                ToolbarUpdateRequested(m_Frame, EventArgs.Empty);
        }
    }
}
