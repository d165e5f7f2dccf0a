// Stand-in for the host framework's project persistence: writes the objects of a project to an XML file and reads them back.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Siemens.Automation.ObjectFrame;

namespace Siemens.Automation.CommonServices
{
    public static class ProjectStore
    {
        public static void Save(Project project, string path)
        {
            Dictionary<CoreObject, int> ids = new Dictionary<CoreObject, int>();
            List<CoreObject> order = new List<CoreObject>();
            Action<CoreObject> visit = null;
            visit = o =>
            {
                if (o == null || ids.ContainsKey(o)) return;
                ids[o] = order.Count;
                order.Add(o);
                foreach (KeyValuePair<string, ICoreObject> link in o.Links) visit((CoreObject)link.Value);
                foreach (object value in o.Values.Values) visit(value as CoreObject);
                visit(o.GetParent() as CoreObject);
            };
            visit((CoreObject)project.ProjectContext.EnvironmentRootObject);

            XElement root = new XElement("Project");
            foreach (CoreObject o in order)
            {
                CoreObject parent = o.GetParent() as CoreObject;
                XElement element = new XElement("Object", new XAttribute("id", ids[o]), new XAttribute("type", o.GetType().AssemblyQualifiedName));
                if (parent != null)
                    element.Add(new XAttribute("parent", ids[parent]));
                foreach (KeyValuePair<string, object> value in o.Values.Where(v => v.Value != null))
                {
                    XElement valueElement = new XElement("Value", new XAttribute("name", value.Key), new XAttribute("type", value.Value.GetType().AssemblyQualifiedName));
                    if (value.Value is CoreObject)
                        valueElement.Add(new XAttribute("ref", ids[(CoreObject)value.Value]));
                    else if (value.Value is IEnumerable<string>)
                        valueElement.Add(((IEnumerable<string>)value.Value).Select(s => new XElement("Item", s)));
                    else
                        valueElement.Value = Convert.ToString(value.Value, CultureInfo.InvariantCulture);
                    element.Add(valueElement);
                }
                foreach (KeyValuePair<string, ICoreObject> link in o.Links)
                    element.Add(new XElement("Link", new XAttribute("name", link.Key), new XAttribute("ref", ids[(CoreObject)link.Value])));
                root.Add(element);
            }
            root.Save(path);
            project.Path = path;
            project.IsModified = false;
        }

        public static Project Load(string path)
        {
            Project project = new Project(path);
            XElement root = XElement.Load(path);
            List<XElement> elements = root.Elements("Object").ToList();
            Dictionary<string, CoreObject> objects = new Dictionary<string, CoreObject>();
            objects[(string)elements[0].Attribute("id")] = (CoreObject)project.ProjectContext.EnvironmentRootObject;
            foreach (XElement element in elements.Skip(1))
                objects[(string)element.Attribute("id")] = (CoreObject)Activator.CreateInstance(Type.GetType((string)element.Attribute("type"), true));
            foreach (XElement element in elements)
            {
                CoreObject o = objects[(string)element.Attribute("id")];
                XAttribute parent = element.Attribute("parent");
                o.Attach(project.ProjectContext, parent == null ? null : objects[parent.Value]);
                foreach (XElement value in element.Elements("Value"))
                {
                    Type type = Type.GetType((string)value.Attribute("type"), true);
                    object data;
                    if (value.Attribute("ref") != null)
                        data = objects[value.Attribute("ref").Value];
                    else if (typeof(IList<string>).IsAssignableFrom(type))
                    {
                        IList<string> list = (IList<string>)Activator.CreateInstance(type);
                        foreach (XElement item in value.Elements("Item")) list.Add(item.Value);
                        data = list;
                    }
                    else if (type.IsEnum)
                        data = Enum.Parse(type, value.Value);
                    else
                        data = Convert.ChangeType(value.Value, type, CultureInfo.InvariantCulture);
                    o.Values[(string)value.Attribute("name")] = data;
                }
                foreach (XElement link in element.Elements("Link"))
                    o.Restore((string)link.Attribute("name"), objects[link.Attribute("ref").Value]);
            }
            return project;
        }
    }
}
