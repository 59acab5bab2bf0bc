/*
 * Holds a download's root folder and URL as two strings, in a form XmlSerializer can read and
 * write under the ProjectEntry root element.
 */
using System;
using System.Xml.Serialization;

namespace CPBrowser {
  [Serializable]
  [XmlRoot("ProjectEntry")]
  public class ProjectEntry {
    private string m_rootFolder = "";
    private string m_url = "";

    /// <summary>
    /// XmlSerializer needs this public parameterless constructor; the fields keep their
    /// empty-string defaults until they are set.
    /// </summary>
    public ProjectEntry() { }

    public ProjectEntry(string rootFolder, string url) {
      this.m_rootFolder = rootFolder;
      this.m_url        = url;
    }

    public string RootFolder {
      get { return m_rootFolder; }
      set { m_rootFolder = value; }
    }

    public string Url {
      get { return m_url; }
      set { m_url = value; }
    }
  }
}
