using System;
using System.Diagnostics;
using System.Threading.Tasks;
using App.Strings;
using log4net;

namespace App.Admin
{
  public class ProcessRunner : IDisposable
  {
    private static readonly ILog Logger = LogManager.GetLogger(StringTable.GetString101());

    private Process m_Process;
    private string m_FileName;
    private string m_Arguments;

    private int m_Timeout = -1;

    public string FileName
    {
      get { return m_FileName; }
      set { m_FileName = value; }
    }
    public string Arguments
    {
      get { return m_Arguments; }
      set { m_Arguments = value; }
    }
    public int Timeout
    {
      get { return m_Timeout; }
      set { m_Timeout = value; }
    }

    public ProcessRunner()
    {
      m_Process = new Process();
      m_Process.StartInfo.UseShellExecute = false;
      m_Process.StartInfo.RedirectStandardOutput = true;
      m_Process.StartInfo.CreateNoWindow = true;
      m_Process.StartInfo.Verb = StringTable.GetString70();
    }

    public string Run()
    {

      m_Process.StartInfo.FileName = FileName;
      m_Process.StartInfo.Arguments = Arguments;
      m_Process.Start();
      Task<string> output = m_Process.StandardOutput.ReadToEndAsync();

      if (m_Timeout < 0)
      {
        m_Process.WaitForExit();
        return output.Result;
      }
      else
      {
        if (m_Process.WaitForExit(m_Timeout * 1000))
        {
          return output.Result;
        }
        else
        {
          Logger.WarnFormat(StringTable.GetString100(), FileName, Arguments);
          return StringTable.GetString56();
        }
      }
    }

    public void Dispose()
    {
      if (m_Process != null)
      {
        m_Process.Dispose();
      }
    }
  }
}
