// Stand-in for the host program: the commands the host itself carries out.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Siemens.Automation.Basics;
using Siemens.Automation.CommonServices;
using Siemens.Automation.ObjectFrame;
using Siemens.Automation.UI.Controls;

namespace Host
{
    public class HostCommandTarget : ICommandTarget
    {
        private static readonly string[] s_Commands =
        {
            "Application.NewProject", "Application.OpenProject", "Application.SaveProject", "Application.SaveProjectAs",
            "Application.CloseProject", "Application.DeleteProject", "Common.Delete", "Application.EditObject",
            "Application.GotoNavigation", "Application.ShowPNVView", "Application.ShowInspectorView"
        };

        private readonly HostEnvironment m_Host;

        public HostCommandTarget(HostEnvironment host) { m_Host = host; }

        public bool IsResponsible(ICommand command) { return s_Commands.Contains(command.CommandID); }

        public bool UpdateCommandUI(ICommand command, ICommandUIUpdate updateUI)
        {
            updateUI.Enabled = command.CommandID == "Application.NewProject" || command.CommandID == "Application.OpenProject" || m_Host.ProjectManager.CurrentProject != null;
            return true;
        }

        public CommandResult Execute(ICommand command)
        {
            ProjectManager projects = m_Host.ProjectManager;
            Project project = projects.CurrentProject;
            bool done = true;
            switch (command.CommandID)
            {
                case "Application.NewProject":
                    m_Host.CloseViews();
                    projects.CurrentProject = new Project(m_Host.NewProjectPath()) { IsModified = true };
                    break;
                case "Application.OpenProject":
                    string openPath = m_Host.ChooseFile == null ? null : m_Host.ChooseFile(false);
                    done = openPath != null && File.Exists(openPath);
                    if (done)
                    {
                        m_Host.CloseViews();
                        projects.CurrentProject = ProjectStore.Load(openPath);
                    }
                    break;
                case "Application.SaveProject":
                    done = project != null;
                    if (done)
                        ProjectStore.Save(project, project.Path);
                    break;
                case "Application.SaveProjectAs":
                    string savePath = project == null || m_Host.ChooseFile == null ? null : m_Host.ChooseFile(true);
                    done = savePath != null;
                    if (done)
                        ProjectStore.Save(project, savePath);
                    break;
                case "Application.CloseProject":
                    m_Host.CloseViews();
                    projects.CurrentProject = null;
                    break;
                case "Application.DeleteProject":
                    string deletePath = project != null ? project.Path : m_Host.ChooseFile == null ? null : m_Host.ChooseFile(false);
                    done = deletePath != null && MessageBox.Show("Delete the project '" + Path.GetFileNameWithoutExtension(deletePath) + "'?", null, "Delete project",
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question).MessageBoxDialogResult == MessageBoxDialogResult.Yes;
                    if (done && project != null)
                    {
                        m_Host.CloseViews();
                        projects.CurrentProject = null;
                    }
                    if (done && File.Exists(deletePath))
                        File.Delete(deletePath);
                    break;
                case "Common.Delete":
                    foreach (CoreObject coreObject in command.CommandObjects.OfType<CoreObject>().ToList())
                        coreObject.Delete();
                    break;
                case "Application.EditObject":
                    return m_Host.EditObject(command);
                case "Application.GotoNavigation":
                    ICoreObject node = CommandHelper.GetSingleCommandObject<ICoreObject>(command);
                    if (m_Host.Ui != null)
                        m_Host.Ui.SelectNode(node);
                    break;
                default:
                    if (m_Host.Ui != null)
                        m_Host.Ui.ShowView(command.CommandID);
                    break;
            }
            return new CommandResult(done ? CommandReturnCodes.Success : CommandReturnCodes.Fail);
        }

        public string CreateMacro(ICommand command) { return command.CommandID; }

        public void GetDescription(ICommand command, out MultiLanguageString simpleDescription, out MultiLanguageString detailedDescription, out MultiLanguageString tooltipText)
        {
            simpleDescription = detailedDescription = tooltipText = new MultiLanguageString(command.CommandID);
        }

        public TargetUndoBehavior GetUndoBehavior(ICommand command) { return TargetUndoBehavior.NotUndoable; }
    }
}
