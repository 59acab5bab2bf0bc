/*
 * Starts the add-in when Visual Studio connects it. OnConnection keeps the DTE2 automation object
 * and the add-in instance, then asks the host for a tool window hosting CPBrowserCtl from this
 * assembly. It initializes that control with the DTE, sends it to its home page and shows the
 * window. The other IDTExtensibility2 callbacks do nothing.
 */
using System;
using System.Reflection;

using Extensibility;
using EnvDTE;
using EnvDTE80;

namespace CPBrowser
{
    /// <summary>
    /// The add-in's start: Visual Studio calls it when it loads the add-in, and it opens the
    /// browser's tool window.
    /// </summary>
    public class Connect : IDTExtensibility2
    {
        /// <summary>
        /// Identifies this tool window to the host; it is passed to CreateToolWindow2.
        /// </summary>
        private const string TOOL_WINDOW_GUID = "{5B3A54B6-8C1E-4E43-9F0A-3A1D6C2E7B91}";

        private DTE2 m_application;
        private AddIn m_addIn;
        private Window m_toolWindow;

        public void OnConnection(object application, ext_ConnectMode connectMode, object addInInst, ref Array custom)
        {
            m_application = (DTE2)application;
            m_addIn = (AddIn)addInInst;

            object control = null;
            Windows2 windows = (Windows2)m_application.Windows;
            // The host creates the control from the assembly path and type name and hands it back
            // through the ref argument, so the cast below holds only while that name stays
            // CPBrowserCtl.
            m_toolWindow = windows.CreateToolWindow2(m_addIn, Assembly.GetExecutingAssembly().Location,
                                                     "CPBrowser.CPBrowserCtl", "Code Project Browser",
                                                     TOOL_WINDOW_GUID, ref control);

            CPBrowserCtl browser = (CPBrowserCtl)control;
            browser.Initialize((DTE)m_application);
            browser.NavigateHome();

            m_toolWindow.Visible = true;
        }

        public void OnDisconnection(ext_DisconnectMode disconnectMode, ref Array custom)
        {
        }

        public void OnAddInsUpdate(ref Array custom)
        {
        }

        public void OnStartupComplete(ref Array custom)
        {
        }

        public void OnBeginShutdown(ref Array custom)
        {
        }
    }
}
