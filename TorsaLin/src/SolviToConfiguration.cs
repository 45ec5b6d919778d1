/*
 * Reads the [SolviTo] section into properties at construction. Credentials and user IDs can be
 * changed afterwards. ToIni writes the current values back as INI text.
 */
using Syvidex.IO;
using System;
using System.Text;

namespace TorsaLin
{
  /// <summary>
  /// The server connection settings from the [SolviTo] INI section.
  /// </summary>
  public class SolviToConfiguration: IAppConfiguration
  {
    public SolviToConfiguration(IniReader ini)
    {
      Uri = ini.ReadString("SolviTo", "URL");
      ClientName = ini.ReadString("SolviTo", "Client");
      ClientPassword = ini.ReadString("SolviTo", "Password");
      UserID = ini.ReadInt32("SolviTo", "UserID");
      ExternalUserID = ini.ReadInt32("SolviTo", "ExternalUserID");
      TerminalID = ini.ReadInt32("SolviTo", "TerminalID");
      UserName = ini.ReadString("SolviTo", "UserName");
      UserPassword = ini.ReadString("SolviTo", "UserPassword");

      // Matching ignores case; any other value leaves UserMode at its default.
      string userMode = ini.ReadString("SolviTo", "UserMode");
      if (userMode.Equals("credentials", StringComparison.OrdinalIgnoreCase))
      {
        UserMode = UserMode.Credentials;
      }
      else if (userMode.Equals("externaluser", StringComparison.OrdinalIgnoreCase))
      {
        UserMode = UserMode.ExternalUser;
      }

      // A zero ID is stored as null, so "TerminalID=0" reads back as no terminal.
      if (ExternalUserID == 0) ExternalUserID = null;
      if (UserID == 0) UserID = null;
      if (TerminalID == 0) TerminalID = null;
    }

    public string Uri { get; private set; }
    public string ClientName { get; private set; }
    public string ClientPassword { get; private set; }
    public int? TerminalID { get; private set; }
    public int? UserID { get; private set; }
    public int? ExternalUserID { get; private set; }
    public string UserName { get; private set; }
    public string UserPassword { get; private set; }
    public UserMode UserMode { get; private set; }

    public string ToIni()
    {
      var result = new StringBuilder();

      result.AppendLine("[SolviTo]");
      result.AppendLine("URL=" + Uri);
      result.AppendLine("Client=" + ClientName);
      result.AppendLine("Password=" + ClientPassword);
      // Only IDs above zero are written: a null ID, or one set to zero or below through the
      // setters, is left out. E.g. UserID 5 writes "UserID=5". String keys are written even when
      // empty.
      if (TerminalID != null && TerminalID > 0) result.AppendLine($"TerminalID={TerminalID}");
      if (UserID != null && UserID > 0) result.AppendLine($"UserID={UserID}");
      if (ExternalUserID != null && ExternalUserID > 0) result.AppendLine($"ExternalUserID={ExternalUserID}");
      result.AppendLine("UserName=" + UserName);
      result.AppendLine("UserPassword=" + UserPassword);
      // Written as the enum name, e.g. "Credentials", which the constructor matches again while
      // ignoring case.
      result.AppendLine("UserMode=" + UserMode.ToString());
      return result.ToString();
    }

    public void SetCredentials(string username, string password)
    {
      UserName = username;
      UserPassword = password;
    }

    public void SetUserId(int userId)
    {
      UserID = userId;
    }

    public void SetExternalUserId(int userId)
    {
      ExternalUserID = userId;
    }
  }
}
