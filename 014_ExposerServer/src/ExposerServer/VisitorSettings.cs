using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CertificateTools;
using Net2Base.Net2;
using Caching;

namespace App.Visitors
{
    /// <summary>
    /// Settings of the Net2ExpoServer service (written by Net2ExpoServerMgr); each getter returns the setting of the key it reads.
    /// </summary>
    public class VisitorSettings : ConfigSourceBase
    {
        public override string A() { return StringTable.Text001(); }

        // debug flags: 1 = HTTP request logging, 2 = logging of the active visitors
        public bool a(int flag) { return (b() & flag) != 0; }

        public string GetVisitorDepartment() { return Get(StringTable.Text181(), StringTable.Text182()); }
        public int GetVisitorAccessLevelId() { return GetInt(StringTable.Text183(), 0); }
        public List<int> GetVisitorAccessLevelIds() { return Get(StringTable.Text184(), "").Split(new[] { StringTable.Text185() }, StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToList(); }
        public Net2Base.DAO.CardType GetVisitorCardType() { return (Net2Base.DAO.CardType)GetInt(StringTable.Text186(), 0); }
        public bool GetCodeUsePin() { return Bool(StringTable.Text187()); }
        public bool GetCodeUseWiegand26() { return Bool(StringTable.Text188()); }
        public int GetCodeRangeBegin() { return GetInt(StringTable.Text189(), 0); }
        public int GetCodeRangeEnd() { return GetInt(StringTable.Text190(), 0); }
        public int GetClientPort() { return GetInt(StringTable.Text191(), 0); }
        public string GetClientSecret() { return Get(StringTable.Text192(), StringTable.Text193()); }
        public string GetClientSecretEncrypted() { return new string('*', GetClientSecret().Length); }

        public bool GetPrintingAllowed() { return Bool(StringTable.Text194()); }
        public string GetPrinterName() { return Get(StringTable.Text195(), StringTable.Text196()); }
        public string GetPrinterPaperName() { return Get(StringTable.Text197(), StringTable.Text198()); }
        public int GetPrinterMarginLeft() { return GetInt(StringTable.Text199(), 0); }
        public int GetPrinterMarginRight() { return GetInt(StringTable.Text200(), 0); }
        public int GetPrinterMarginTop() { return GetInt(StringTable.Text201(), 0); }
        public int GetPrinterMarginBottom() { return GetInt(StringTable.Text202(), 0); }
        public bool GetPrinterLandscape() { return Bool(StringTable.Text203()); }
        public bool GetPeriodSelection() { return Bool(StringTable.Text204()); }
        public string GetPrinterFontDescription() { return Get(StringTable.Text205(), StringTable.Text206()); }
        public Font GetPrinterFont() { return (Font)new FontConverter().ConvertFromInvariantString(GetPrinterFontDescription()); }
        public string GetPrinterText() { return Get(StringTable.Text207(), StringTable.Text208()); }
        public int GetPrinterCodeScale() { return GetInt(StringTable.Text209(), 100); }
        public string GetPrinterUserName() { return Get(StringTable.Text210(), ""); } // impersonation user
        public string GetPrinterUserPassword() { return Get(StringTable.Text211(), ""); }
        public string GetPrinterUserDomain() { return Get(StringTable.Text212(), ""); } // impersonation domain
        public bool GetPrinterDisabled() { return Bool(StringTable.Text213()); }

        public bool GetEmailingAllowed() { return Bool(StringTable.Text214()); }
        public int GetEmailingMaxDaysAhead() { return GetInt(StringTable.Text215(), 0); }
        public int GetEmailingMaxDaysDuration() { return GetInt(StringTable.Text216(), 0); }
        public string GetEmailingSubject() { return Get(StringTable.Text217(), StringTable.Text218()); }
        public string GetEmailingTextTemplatePath() { return InAppFolder(Get(StringTable.Text219(), StringTable.Text220())); }
        public string GetEmailingHtmlTemplatePath() { return InAppFolder(Get(StringTable.Text221(), StringTable.Text222())); }
        public bool GetClipboardAllowed() { return Bool(StringTable.Text223()); }
        public int GetClipboardMaxDaysAhead() { return GetInt(StringTable.Text224(), 0); }
        public int GetClipboardMaxDaysDuration() { return GetInt(StringTable.Text225(), 0); }

        public bool GetLimitedAccessEnabled() { return Bool(StringTable.Text226()); } // one-time access
        public int GetValidityDuration() { return GetInt(StringTable.Text227(), 0); }
        public int GetLimitedAccessCheckInterval() { return GetInt(StringTable.Text230(), 60); } // [s]
        public string GetDateFormat() { return Get(StringTable.Text231(), StringTable.Text019()); }

        // named durations: ValidityDurationsName_<n> / ValidityDurationsMinutes_<n>, n = 0, 1, ... up to the first missing or empty name
        public List<NameIdItem> GetValidityDurations()
        {
            List<NameIdItem> result = new List<NameIdItem>();
            for (int i = 0; Get(string.Format(StringTable.Text232(), StringTable.Text228(), i), "").Length > 0; i++)
            {
                result.Add(new NameIdItem { Name = Get(string.Format(StringTable.Text232(), StringTable.Text228(), i), ""), Id = GetInt(string.Format(StringTable.Text232(), StringTable.Text229(), i), 0) });
            }
            return result;
        }

        private bool Bool(string key) { return AcuClient.BG.B(Get(key, "false")); }

        private static string InAppFolder(string path) { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path); }
    }
}
