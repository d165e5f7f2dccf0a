// Stand-in for the host program: the working context with its services, the plug-in's command targets and view starters,
// and the host's own commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.CommonServices.ClipboardService;
using Siemens.Automation.FrameApplication;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.CommandTargets;
using Siemens.Welrator.Hmi.WinCCIDB.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Common;
using Siemens.Welrator.Hmi.WinCCIDB.CommonControls.ModelData;
using Siemens.Welrator.Hmi.WinCCIDB.Views;

namespace Host
{
    /// <summary>What the host's window does for the host commands; absent when the host runs without a window.</summary>
    public interface IHostUi
    {
        void ShowFrame(ViewFrame frame);
        void ActivateFrame(ViewFrame frame);
        void OpenPropertyEditor(ICoreObject coreObject);
        void SelectNode(ICoreObject coreObject);
        void ProjectChanged();
        void ShowView(string viewId);
    }

    /// <summary>A view a view starter made, shown in the editor area.</summary>
    public class ViewFrame : IViewFrame, IView
    {
        private readonly HostEnvironment m_Host;

        public ViewFrame(HostEnvironment host, string viewId, ViewStarterBase starter)
        {
            m_Host = host;
            ViewId = viewId;
            Starter = starter;
        }

        public string ViewId { get; private set; }
        public ViewStarterBase Starter { get; private set; }
        public object View { get { return Starter; } }
        IViewFrame IView.ViewFrame { get { return this; } }
        public bool CanActivate { get { return true; } }

        public void Activate(bool activate)
        {
            m_Host.ActiveEditor.ActiveView = this;
            if (m_Host.Ui != null)
                m_Host.Ui.ActivateFrame(this);
        }
    }

    public class ActiveEditorService : IActiveView
    {
        public IView ActiveView { get; set; }
    }

    /// <summary>The group of views an editor shows for one object.</summary>
    public class EditorFrameGroup : IEditorFrameGroup
    {
        private readonly HostEnvironment m_Host;
        private readonly List<ViewFrame> m_Frames = new List<ViewFrame>();

        public EditorFrameGroup(HostEnvironment host) { m_Host = host; }

        public IList<ViewFrame> Frames { get { return m_Frames; } }

        public object Show(string viewId, ICoreObject coreObject)
        {
            ViewFrame frame = m_Host.OpenView(viewId, coreObject);
            if (frame != null)
                m_Frames.Add(frame);
            return frame;
        }

        public void EndInit()
        {
            if (m_Frames.Count > 0)
                m_Frames[0].Activate(true);
        }
    }

    public class HostEnvironment
    {
        public const string ProjectManagerId = "Siemens.Automation.CommonServices.ProjectManager";
        public const string CommandProcessorId = "Siemens.Automation.CommonServices.CommandProcessor";
        public const string ActiveEditorServiceId = "Siemens.Automation.FrameApplication.ActiveEditorService";
        public const string EditorFrameGroupId = "Siemens.Automation.FrameApplication.EditorFrameGroup";

        private readonly Dictionary<string, Func<ViewStarterBase>> m_ViewStarters = new Dictionary<string, Func<ViewStarterBase>>();

        public HostEnvironment(string projectDirectory)
        {
            ProjectDirectory = projectDirectory;
            WorkingContext = new WorkingContext();
            ProjectManager = new ProjectManager();
            CommandProcessor = new CommandProcessor(WorkingContext);
            Clipboard = new ClipboardService();
            ActiveEditor = new ActiveEditorService();
            WorkingContext.DlcManager.Register(ProjectManagerId, ProjectManager);
            WorkingContext.DlcManager.Register(CommandProcessorId, CommandProcessor);
            WorkingContext.DlcManager.Register(ActiveEditorServiceId, ActiveEditor);
            WorkingContext.DlcManager.Register(ClipboardService.DlcId, Clipboard);
            WorkingContext.DlcManager.Register(EditorFrameGroupId, () => new EditorFrameGroup(this));

            MenuTarget = new MenuCommandTarget { WorkingContext = WorkingContext };
            SettingsTarget = new SettingsCommandTarget { WorkingContext = WorkingContext };
            GraphicalLinksTarget = new GraphicalLinksCommandTarget { WorkingContext = WorkingContext };
            PnvDragAndDropTarget = new PnvDragAndDropCommandTarget { WorkingContext = WorkingContext };
            ConnMappingDragAndDropTarget = new ConnMappingDragAndDropCommandTarget { WorkingContext = WorkingContext };
            CommandProcessor.Register(SettingsTarget);
            CommandProcessor.Register(PnvDragAndDropTarget);
            CommandProcessor.Register(ConnMappingDragAndDropTarget);
            CommandProcessor.Register(MenuTarget);
            CommandProcessor.Register(new HostCommandTarget(this));

            m_ViewStarters[Constants.ConnectionMappingOptionsId] = () => new ConnectionMappingOptionsStarter();
            m_ViewStarters[Constants.ConnectionsViewID] = () => new ConnectionsStarter();
            m_ViewStarters[Constants.MappingOptionsConnectionsViewID] = () => new ToolWindowMappingOptionsStarter();
            m_ViewStarters[ConstantMembers.GraphicalLinksView] = () => new GraphicalLinksViewStarter();
        }

        public string ProjectDirectory { get; set; }
        public WorkingContext WorkingContext { get; private set; }
        public ProjectManager ProjectManager { get; private set; }
        public CommandProcessor CommandProcessor { get; private set; }
        public ClipboardService Clipboard { get; private set; }
        public ActiveEditorService ActiveEditor { get; private set; }
        public MenuCommandTarget MenuTarget { get; private set; }
        public SettingsCommandTarget SettingsTarget { get; private set; }
        public GraphicalLinksCommandTarget GraphicalLinksTarget { get; private set; }
        public PnvDragAndDropCommandTarget PnvDragAndDropTarget { get; private set; }
        public ConnMappingDragAndDropCommandTarget ConnMappingDragAndDropTarget { get; private set; }
        public IHostUi Ui { get; set; }

        /// <summary>Chooses the file a project is opened from (false) or saved to (true); null when the user cancels.</summary>
        public Func<bool, string> ChooseFile { get; set; }

        /// <summary>The views open now.</summary>
        public List<ViewFrame> OpenFrames = new List<ViewFrame>();

        public ICoreObject Root
        {
            get { return ProjectManager.CurrentProject == null ? null : ProjectManager.CurrentProject.ProjectContext.EnvironmentRootObject; }
        }

        /// <summary>Runs a command with its objects and arguments; returns the command with its result.</summary>
        public Command Execute(string commandId, IEnumerable<object> commandObjects = null, NameObjectCollection arguments = null)
        {
            Command command = (Command)CommandProcessor.CreateCommand(commandId, commandObjects == null ? null : commandObjects.ToList());
            if (arguments != null)
                command.Arguments = arguments;
            CommandProcessor.Execute(command);
            if (Ui != null)
                Ui.ProjectChanged();
            return command;
        }

        public bool IsEnabled(string commandId, IEnumerable<object> commandObjects = null)
        {
            return CommandProcessor.IsEnabled(CommandProcessor.CreateCommand(commandId, commandObjects == null ? null : commandObjects.ToList()));
        }

        /// <summary>Starts the view registered under an id for an object, as a frame in the editor area.</summary>
        public ViewFrame OpenView(string viewId, ICoreObject coreObject)
        {
            Func<ViewStarterBase> factory;
            if (!m_ViewStarters.TryGetValue(viewId, out factory))
                return null;
            ViewStarterBase starter = factory();
            ViewFrame frame = new ViewFrame(this, viewId, starter);
            starter.Initialize(WorkingContext, coreObject, frame);
            Control control = starter.Control;
            OpenFrames.Add(frame);
            if (Ui != null)
                Ui.ShowFrame(frame);
            return frame;
        }

        public void CloseViews()
        {
            foreach (ViewFrame frame in OpenFrames)
                frame.Starter.Close();
            OpenFrames.Clear();
            ActiveEditor.ActiveView = null;
        }

        /// <summary>Opens the editor of an object, the way the host does for each kind of object.</summary>
        public CommandResult EditObject(ICommand command)
        {
            ICoreObject coreObject = CommandHelper.GetSingleCommandObject<ICoreObject>(command);
            if (coreObject is AddLinksGraphicalData)
                return GraphicalLinksTarget.Execute(command);
            if (coreObject is ConnectionData)
                return SettingsTarget.Execute(command);
            if (coreObject is ISettingsData)
            {
                NameObjectCollection arguments = new NameObjectCollection();
                arguments.Add(ApplicationLogic.EditorFrameGroup, new EditorFrameGroup(this));
                Command load = Execute("Load.SettingSection", new object[] { coreObject }, arguments);
                return load.Result;
            }
            if (coreObject == null)
                return new CommandResult(CommandReturnCodes.Fail);
            if (Ui != null)
                Ui.OpenPropertyEditor(coreObject);
            return new CommandResult(CommandReturnCodes.Success);
        }

        public string NewProjectPath()
        {
            for (int i = 1; ; i++)
            {
                string path = Path.Combine(ProjectDirectory, "Project" + i + ".idbproj");
                if (!File.Exists(path))
                    return path;
            }
        }
    }
}
