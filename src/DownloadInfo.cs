/*
 * Bundles what one download needs: the archive and article URLs, the loaded page, its cookies and
 * an extraction folder. The constructor turns the page's cookie string into a CookieCollection
 * right away, so Cookies is filled before any caller reads it. The other properties only store
 * what they are given.
 */
using System;
using System.Windows.Forms;
using System.Net;

namespace CPBrowser {
  public class DownloadInfo {
    private Uri           m_projectUrl;
    private Uri           m_articleUrl;
    private HtmlDocument  m_htmlDocument;
    private CookieCollection m_cookies;
    private string        m_unzipDirectory;

    public DownloadInfo(System.Uri projectUrl, System.Uri articleUrl, 
                        HtmlDocument htmlDocument) {
      m_projectUrl  = projectUrl;
      m_articleUrl  = articleUrl;
      m_htmlDocument = htmlDocument;

      ParseCookies(htmlDocument.Cookie);
    }

    public Uri ProjectUrl {
      get { return this.m_projectUrl; }
      set { this.m_projectUrl = value; }
    }

    public Uri ArticleUrl {
      get { return this.m_articleUrl; }
      set { this.m_articleUrl = value; }
    }

    public HtmlDocument Document {
      get { return this.m_htmlDocument; }
      set { this.m_htmlDocument = value; }
    }

    public CookieCollection Cookies {
      get { return this.m_cookies; }
      set { this.m_cookies = value; }
    }

    public string UnzipDirectory {
      get { return this.m_unzipDirectory; }
      set { this.m_unzipDirectory = value; }
    }

    /// <summary>
    /// Splits on "; " and then splits each piece on its first '=' only, so "a=1; b=x=y; c" gives
    /// cookie a with "1", b with "x=y" and c with an empty value. A null cookie string, or a name
    /// the Cookie constructor rejects, ends up in the catch, which rethrows with the original as
    /// inner exception.
    /// </summary>
    private void ParseCookies(string cookieString) {
      string[] separators;
      string[] parsedParts;
      char[] innerSeparators;

      string[] cookies;

      try {
        separators = new string[1];
        separators[0] = "; ";
        cookies = cookieString.Split(separators, StringSplitOptions.RemoveEmptyEntries);

        this.m_cookies = new CookieCollection();
        for (int i = 0; i < cookies.Length; i++) {
          innerSeparators = new char[1];
          innerSeparators[0] = '=';
          parsedParts = cookies[i].Split(innerSeparators, 2, StringSplitOptions.RemoveEmptyEntries);
          if (parsedParts.Length == 2) {
            this.m_cookies.Add(new Cookie(parsedParts[0], parsedParts[1]));
          } else if (parsedParts.Length == 1) {
            this.m_cookies.Add(new Cookie(parsedParts[0], string.Empty));
          }
        }
      } catch (Exception ex) {
        string msg = "Unable to parse page cookies: " + ex.Message;
        throw new Exception(msg, ex);
      }
    }
  }
}
