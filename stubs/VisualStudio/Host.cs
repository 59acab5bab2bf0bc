// A plain stand-in for Visual Studio, the host: not Visual Studio, which can't run here. It does
// the host's part for this add-in and no more: reads the .AddIn file beside it, loads the add-in,
// hosts its tool window in a form, and answers the few DTE members that the add-in calls, printing
// what it is asked.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using System.Xml;

using Extensibility;

namespace VisualStudio
{
    public class Host
    {
        private readonly List<string> m_commands = new List<string>();
        private readonly Form m_toolWindowForm = new Form();
        private readonly object m_dte;
        private readonly object m_addIn;

        public Host()
        {
            object statusBar = Automation.Create(new Dictionary<string, Func<object[], object>> {
                { "set_Text", args => Print("StatusBar.Text = " + args[0]) },
                { "Clear", args => Print("StatusBar.Clear()") },
                { "Animate", args => Print("StatusBar.Animate(" + args[0] + ", " + args[1] + ")") },
                { "Progress", args => Print("StatusBar.Progress(" + string.Join(", ", args) + ")") },
            });
            object solution = Automation.Create(new Dictionary<string, Func<object[], object>> {
                { "get_IsOpen", args => m_commands.Exists(command => command.StartsWith("File.OpenProject ")) },
            });
            object toolWindow = Automation.Create(new Dictionary<string, Func<object[], object>> {
                { "set_Visible", args => {
                    m_toolWindowForm.Visible = (bool)args[0];
                    return null;
                } },
            });
            object windows = Automation.Create(new Dictionary<string, Func<object[], object>> {
                { "CreateToolWindow2", args => {
                    Control control = (Control)Assembly.LoadFrom((string)args[1]).CreateInstance((string)args[2]);
                    control.Dock = DockStyle.Fill;
                    m_toolWindowForm.Text = (string)args[3];
                    m_toolWindowForm.Size = new System.Drawing.Size(900, 600);
                    m_toolWindowForm.Controls.Add(control);
                    args[5] = control;
                    return toolWindow;
                } },
            });
            m_dte = Automation.Create(new Dictionary<string, Func<object[], object>> {
                { "get_StatusBar", args => statusBar },
                { "get_Solution", args => solution },
                { "get_Windows", args => windows },
                { "ExecuteCommand", args => {
                    Print("ExecuteCommand(" + args[0] + ", " + args[1] + ")");
                    m_commands.Add(args[0] + " " + args[1]);
                    return null;
                } },
            });
            m_addIn = Automation.Create(new Dictionary<string, Func<object[], object>>());
        }

        /// <summary>The automation object handed to the add-in: it answers as DTE and DTE2.</summary>
        public object DTE { get { return m_dte; } }

        /// <summary>Each command run, with its argument.</summary>
        public List<string> Commands { get { return m_commands; } }

        /// <summary>The form that holds the add-in's tool window.</summary>
        public Form ToolWindowForm { get { return m_toolWindowForm; } }

        /// <summary>Reads the .AddIn file, creates its class and connects it as at start-up.</summary>
        public IDTExtensibility2 LoadAddIn(string addInFile)
        {
            XmlDocument registration = new XmlDocument();
            registration.Load(addInFile);
            XmlNamespaceManager ns = new XmlNamespaceManager(registration.NameTable);
            ns.AddNamespace("x", "http://schemas.microsoft.com/AutomationExtensibility");
            string assembly = registration.SelectSingleNode("/x:Extensibility/x:Addin/x:Assembly", ns).InnerText;
            string fullClassName = registration.SelectSingleNode("/x:Extensibility/x:Addin/x:FullClassName", ns).InnerText;

            assembly = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(addInFile)), assembly);
            IDTExtensibility2 addIn = (IDTExtensibility2)Assembly.LoadFrom(assembly).CreateInstance(fullClassName);
            Array custom = new object[0];
            addIn.OnConnection(m_dte, ext_ConnectMode.ext_cm_Startup, m_addIn, ref custom);
            return addIn;
        }

        private static object Print(string line)
        {
            Console.WriteLine(line);
            return null;
        }

        [STAThread]
        public static void Main()
        {
            Host host = new Host();
            foreach (string addInFile in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.AddIn"))
            {
                host.LoadAddIn(addInFile);
            }
            Application.Run(host.ToolWindowForm);
        }
    }

    /// <summary>
    /// An automation object that answers the calls of any EnvDTE interface by the method's name;
    /// the members it has no answer for throw.
    /// </summary>
    class Automation : RealProxy, IRemotingTypeInfo
    {
        private readonly Dictionary<string, Func<object[], object>> m_members;

        private Automation(Dictionary<string, Func<object[], object>> members) : base(typeof(MarshalByRefObject))
        {
            m_members = members;
        }

        public static object Create(Dictionary<string, Func<object[], object>> members)
        {
            return new Automation(members).GetTransparentProxy();
        }

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o)
        {
            return true;
        }

        public override IMessage Invoke(IMessage msg)
        {
            IMethodCallMessage call = (IMethodCallMessage)msg;
            Func<object[], object> member;
            if (!m_members.TryGetValue(call.MethodName, out member))
            {
                return new ReturnMessage(new NotImplementedException(call.MethodName), call);
            }
            object[] args = call.Args;
            object result = member(args);
            return new ReturnMessage(result, args, args.Length, call.LogicalCallContext, call);
        }
    }
}
