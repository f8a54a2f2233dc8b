using System;
using System.Text;
using App.Strings;
using Microsoft.Win32;

namespace App.Admin
{
  public class WindowsVersion
  {
    public const string Unknown = "Unknown";
    public const string Windows95 = "95";
    public const string Windows98 = "98";
    public const string Windows98SE = "98SE";
    public const string WindowsMe = "Me";
    public const string WindowsNT351 = "NT 3.51";
    public const string WindowsNT40 = "NT 4.0";
    public const string Windows2000 = "2000";
    public const string WindowsXP = "XP";
    public const string Windows2003 = "2003/2003R2/XP64";
    public const string Windows7 = "7/2008R2";
    public const string WindowsVista = "Vista/2008";
    public const string Windows81 = "8.1/2012R2";
    public const string Windows8 = "8/2012";
    public const string Windows10 = "Windows 10";

    #region Fields

    // Normal Windows name as shown in dialog boxes etc.
    private string m_NormalWindowsName = StringTable.GetString102();

    private string m_ServicePackName = StringTable.GetString56();

    private int m_Bitness = 0;

    #endregion

    #region Constructors

    public WindowsVersion()
    {
      OperatingSystem os = Environment.OSVersion;

      Version ovs = os.Version;

      if (os.Platform == PlatformID.Win32Windows)
      {
        //Deal with Windows 9X/ME versions
        switch (ovs.Minor)
        {
          case 0:
            m_NormalWindowsName = StringTable.GetString103();
            break;
          case 10:
            if (ovs.Revision.ToString() == StringTable.GetString104())
            {
              m_NormalWindowsName = StringTable.GetString105();
            }
            else
            {
              m_NormalWindowsName = StringTable.GetString106();
            }
            break;
          case 90:
            m_NormalWindowsName = StringTable.GetString107();
            break;
        }
      }
      else if (os.Platform == PlatformID.Win32NT)
      {
        //Deal with Windows NT versions
        switch (ovs.Major)
        {
          case 3:
            m_NormalWindowsName = StringTable.GetString108();
            break;
          case 4:
            m_NormalWindowsName = StringTable.GetString109();
            break;
          case 5:
            switch (ovs.Minor)
            {
              case 0:
                m_NormalWindowsName = StringTable.GetString110();
                break;
              case 1:
                m_NormalWindowsName = StringTable.GetString111();
                break;
              case 2:
                m_NormalWindowsName = StringTable.GetString112();
                break;
            }
            break;
          case 6:
            switch (ovs.Minor)
            {
              case 0:
                m_NormalWindowsName = StringTable.GetString113();
                break;
              case 1:
                m_NormalWindowsName = StringTable.GetString114();
                break;
              case 2:
                m_NormalWindowsName = StringTable.GetString115();
                break;
              case 3:
                m_NormalWindowsName = StringTable.GetString116();
                break;
            }
            break;
          case 10:
            m_NormalWindowsName = StringTable.GetString117();
            break;
        }
      }

      if (m_NormalWindowsName != StringTable.GetString102() && os.ServicePack != StringTable.GetString56())
      {
        m_ServicePackName = os.ServicePack;
      }



      string sProgFiles = Environment.GetEnvironmentVariable(StringTable.GetString118());
      if (!string.IsNullOrEmpty(sProgFiles))
      {
        m_Bitness = (string.Compare(sProgFiles, 0, StringTable.GetString119(), 0, 3, true) == 0) ? 32 : 64;
      }
    }

    #endregion

    #region ToString

    public override string ToString()
    {
      StringBuilder sbVersion = new StringBuilder(StringTable.GetString120());

      //Start with the Windows OS type
      sbVersion.Append(StringTable.GetString121()).Append(m_NormalWindowsName);
      if (m_NormalWindowsName != StringTable.GetString102())
      {
        if (m_ServicePackName.Length > 0)
        {
          sbVersion.Append(StringTable.GetString121()).Append(m_ServicePackName);
        }
        if (m_Bitness > 0)
        {
          sbVersion.Append(StringTable.GetString121()).Append(m_Bitness.ToString()).Append(StringTable.GetString122());
        }
      }

      return sbVersion.ToString();
    }

    #endregion

    #region Accessors

    public string GetOsName()
    {
      return m_NormalWindowsName;
    }
    public string GetServicePack()
    {
      return m_ServicePackName;
    }
    public int GetBitness()
    {
      return m_Bitness;
    }

    #endregion

    #region Get

    public static string GetRegistryFingerprint()
    {
      try
      {
        string productName = Registry.GetValue(StringTable.GetString123(), StringTable.GetString124(), StringTable.GetString125()).ToString();
        string currentMajorVersionNumber = Registry.GetValue(StringTable.GetString123(), StringTable.GetString126(), StringTable.GetString127()).ToString();
        string currentMinorVersionNumber = Registry.GetValue(StringTable.GetString123(), StringTable.GetString128(), StringTable.GetString127()).ToString();
        return productName + StringTable.GetString129() + currentMajorVersionNumber + StringTable.GetString130() + currentMinorVersionNumber;
      }
      catch (Exception)
      {
        return StringTable.GetString131();
      }
    }

    #endregion

  }
}
