// Stand-in for the host framework's common services (Siemens.Automation.CommonServices*): commands, command processor,
// project manager, clipboard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Siemens.Automation.Basics;
using Siemens.Automation.ObjectFrame;

namespace Siemens.Automation.CommonServices
{
    public interface ICommand
    {
        string CommandID { get; }
        IList CommandObjects { get; set; }
        NameObjectCollection Arguments { get; set; }
        object ContextObject { get; set; }
        IWorkingContext WorkingContext { get; set; }
    }

    public class Command : ICommand
    {
        public Command(string commandId, IWorkingContext workingContext)
        {
            CommandID = commandId;
            WorkingContext = workingContext;
            CommandObjects = new ArrayList();
            Arguments = new NameObjectCollection();
        }

        public string CommandID { get; private set; }
        public IList CommandObjects { get; set; }
        public NameObjectCollection Arguments { get; set; }
        public object ContextObject { get; set; }
        public IWorkingContext WorkingContext { get; set; }

        /// <summary>What the target that executed the command returned; null when no target took it.</summary>
        public CommandResult Result { get; set; }
    }

    public interface ICommandUIUpdate
    {
        bool Enabled { get; set; }
    }

    public class CommandUIUpdate : ICommandUIUpdate
    {
        public bool Enabled { get; set; }
    }

    public interface ICommandTarget
    {
        string CreateMacro(ICommand command);
        CommandResult Execute(ICommand command);
        void GetDescription(ICommand command, out MultiLanguageString simpleDescription, out MultiLanguageString detailedDescription, out MultiLanguageString tooltipText);
        TargetUndoBehavior GetUndoBehavior(ICommand command);
        bool IsResponsible(ICommand command);
        bool UpdateCommandUI(ICommand command, ICommandUIUpdate updateUI);
    }

    public enum CommandReturnCodes { Success, CompletedOk = Success, Fail, Failed = Fail }

    public class CommandResult
    {
        public CommandResult(CommandReturnCodes returnCode) { ReturnCode = returnCode; }
        public CommandReturnCodes ReturnCode { get; set; }
    }

    public enum TargetUndoBehavior { Undoable, NotUndoable }

    public interface ICommandProcessor
    {
        ICommand CreateCommand(string commandId);
        ICommand CreateCommand(string commandId, IEnumerable commandObjects);
        ICommand Execute(ICommand command);
    }

    /// <summary>Sends each command to the first registered target that is responsible for it.</summary>
    public class CommandProcessor : ICommandProcessor
    {
        private readonly IWorkingContext m_WorkingContext;
        private readonly List<ICommandTarget> m_Targets = new List<ICommandTarget>();

        public CommandProcessor(IWorkingContext workingContext) { m_WorkingContext = workingContext; }

        public void Register(ICommandTarget target) { m_Targets.Add(target); }

        public ICommand CreateCommand(string commandId) { return new Command(commandId, m_WorkingContext); }

        public ICommand CreateCommand(string commandId, IEnumerable commandObjects)
        {
            Command command = new Command(commandId, m_WorkingContext);
            if (commandObjects != null)
                command.CommandObjects = new ArrayList(commandObjects.Cast<object>().ToList());
            return command;
        }

        private readonly List<Tuple<string, object, ICommandTarget>> m_Running = new List<Tuple<string, object, ICommandTarget>>();

        private static Tuple<string, object, ICommandTarget> Running(ICommand command, ICommandTarget target)
        {
            return Tuple.Create(command.CommandID, CommandHelper.GetSingleCommandObject<object>(command), target);
        }

        /// <summary>The first responsible target; a command a target issues while it executes the same id on the same object goes on down the chain.</summary>
        public ICommandTarget TargetFor(ICommand command)
        {
            return m_Targets.FirstOrDefault(t => !m_Running.Contains(Running(command, t)) && t.IsResponsible(command));
        }

        public ICommand Execute(ICommand command)
        {
            ICommandTarget target = TargetFor(command);
            CommandResult result = new CommandResult(CommandReturnCodes.Fail);
            if (target != null)
            {
                Tuple<string, object, ICommandTarget> running = Running(command, target);
                m_Running.Add(running);
                try { result = target.Execute(command); }
                finally { m_Running.Remove(running); }
            }
            Command plain = command as Command;
            if (plain != null)
                plain.Result = result;
            return command;
        }

        public bool IsEnabled(ICommand command)
        {
            ICommandTarget target = TargetFor(command);
            CommandUIUpdate update = new CommandUIUpdate();
            if (target == null)
                return false;
            target.UpdateCommandUI(command, update);
            return update.Enabled;
        }
    }

    public static class CommandHelper
    {
        public static T GetSingleCommandObject<T>(ICommand command) where T : class
        {
            if (command == null || command.CommandObjects == null || command.CommandObjects.Count != 1)
                return null;
            return command.CommandObjects[0] as T;
        }
    }

    /// <summary>Base of a drag-and-drop command target that the host loads as a DLC.</summary>
    public class DragDropAbstractDlc : AbstractDlc
    {
        public IWorkingContext WorkingContext { get; set; }

        protected virtual IDlc OnRequestNewInstance() { return this; }

        public IDlc RequestNewInstance() { return OnRequestNewInstance(); }
    }

    public class Project
    {
        public Project(string path)
        {
            Path = path;
            ProjectContext = new CoreContext();
        }

        public string Path { get; set; }
        public CoreContext ProjectContext { get; private set; }
        public bool IsModified { get { return ProjectContext.IsModified; } set { ProjectContext.IsModified = value; } }
    }

    public interface IProjectManager
    {
        Project CurrentProject { get; }
    }

    public class ProjectManager : IProjectManager
    {
        public Project CurrentProject { get; set; }
    }
}

namespace Siemens.Automation.CommonServices.ClipboardService
{
    /// <summary>The objects the user dragged or copied.</summary>
    public class ClipboardService
    {
        public const string DlcId = "Siemens.Automation.CommonServices.ClipboardService";
        private readonly List<object> m_Objects = new List<object>();
        public IList<object> Objects { get { return m_Objects; } }
    }

    public interface IClipboardUtility : IDisposable
    {
        FormatterCache FormatterCache { get; }
    }

    public class FormatterCache
    {
        private readonly ClipboardService m_Clipboard;
        internal FormatterCache(ClipboardService clipboard) { m_Clipboard = clipboard; }

        public object GetReadOnlyFormatter(Type formatterType)
        {
            return formatterType == typeof(IIndependentFormatter) && m_Clipboard != null ? new IndependentFormatter(m_Clipboard) : null;
        }
    }

    public static class ClipboardUtility
    {
        public static IClipboardUtility CreateDestinationSiteUtility(ICommand command)
        {
            return new Utility(command.WorkingContext.DlcManager.Load(ClipboardService.DlcId) as ClipboardService);
        }

        private class Utility : IClipboardUtility
        {
            public Utility(ClipboardService clipboard) { FormatterCache = new FormatterCache(clipboard); }
            public FormatterCache FormatterCache { get; private set; }
            public void Dispose() { }
        }
    }

    public interface IIndependentFormatter
    {
        IIndependentFormatterReadAccess GetVersionIndependentReadAccess();
    }

    public interface IIndependentFormatterReadAccess
    {
        ITargetClipboardObjectList GetClipboardObjects();
    }

    public interface ITargetClipboardObjectList : IEnumerable { }

    public interface ITargetClipboardObject
    {
        object RealObject { get; }
    }

    internal class IndependentFormatter : IIndependentFormatter, IIndependentFormatterReadAccess, ITargetClipboardObjectList
    {
        private readonly ClipboardService m_Clipboard;
        public IndependentFormatter(ClipboardService clipboard) { m_Clipboard = clipboard; }
        public IIndependentFormatterReadAccess GetVersionIndependentReadAccess() { return this; }
        public ITargetClipboardObjectList GetClipboardObjects() { return m_Clipboard.Objects.Count == 0 ? null : this; }
        public IEnumerator GetEnumerator() { return m_Clipboard.Objects.Select(o => (object)new Entry(o)).ToList().GetEnumerator(); }

        private class Entry : ITargetClipboardObject
        {
            public Entry(object realObject) { RealObject = realObject; }
            public object RealObject { get; private set; }
        }
    }
}
