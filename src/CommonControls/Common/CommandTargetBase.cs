/*
 * Default command target: it takes no command, reports each command as undoable, and derives macro
 * text and descriptions from the command id. Derived targets override Execute, IsResponsible and
 * UpdateCommandUI.
 */
using System.Collections.Generic;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common
{
    /// <summary>
    /// Base of the plug-in's command targets
    /// </summary>
    public class CommandTargetBase : ICommandTarget
    {
        /// <summary>
        /// Keyed by the core object a frame shows, so each object maps to at most one frame; this
        /// class only exposes the map.
        /// </summary>
        private readonly Dictionary<ICoreObject, IViewFrame> m_ViewFrameInstances = new Dictionary<ICoreObject, IViewFrame>();

        /// <summary>
        /// Working context, set by the host when it registers the target
        /// </summary>
        public IWorkingContext WorkingContext { get; set; }

        /// <summary>
        /// View frames this target opened, by the object they show
        /// </summary>
        public Dictionary<ICoreObject, IViewFrame> ViewFrameInstances
        {
            get { return m_ViewFrameInstances; }
        }

        public virtual CommandResult Execute(ICommand command)
        {
            // Because IsResponsible also returns false by default, a target that overrides neither
            // refuses every command, and Execute answers Fail.
            return new CommandResult(CommandReturnCodes.Fail);
        }

        public virtual bool IsResponsible(ICommand command)
        {
            return false;
        }

        public virtual bool UpdateCommandUI(ICommand command, ICommandUIUpdate updateUI)
        {
            return false;
        }

        public string CreateMacro(ICommand command)
        {
            return command == null ? string.Empty : command.CommandID;
        }

        public void GetDescription(ICommand command, out MultiLanguageString simpleDescription, out MultiLanguageString detailedDescription, out MultiLanguageString tooltipText)
        {
            // All three outputs are one shared MultiLanguageString made from the id, or from an
            // empty string when the command is null.
            simpleDescription = detailedDescription = tooltipText = new MultiLanguageString(command == null ? string.Empty : command.CommandID);
        }

        public TargetUndoBehavior GetUndoBehavior(ICommand command)
        {
            return TargetUndoBehavior.Undoable;
        }
    }
}
