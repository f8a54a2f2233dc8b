/*
 * Gives strongly typed read access to the localized strings in the Lang resources of this
 * assembly. A single ResourceManager is created on first use. Each property looks up the key with
 * its own name for the culture in Culture. The query panel reads these strings for its title,
 * group box, column headers, button texts, delete confirmation and the format strings for schedule
 * descriptions.
 */
namespace Net2ReporterMgr.Resources {
    using System;
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    class Lang {
        /// <summary>
        /// Null until ResourceManager is first read; afterwards it holds the cached manager.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        /// <summary>
        /// While null, GetString looks up the current UI culture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Lang() {
        }
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Net2ReporterMgr.Resources.Lang", typeof(Lang).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Text of the panel's add-query button.
        /// </summary>
        internal static string AddQuery {
            get {
                return ResourceManager.GetString("AddQuery", resourceCulture);
            }
        }

        internal static string Browse {
            get {
                return ResourceManager.GetString("Browse", resourceCulture);
            }
        }

        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }

        internal static string ConfigureMailTooltip {
            get {
                return ResourceManager.GetString("ConfigureMailTooltip", resourceCulture);
            }
        }

        /// <summary>
        /// Caption of the delete confirmation box.
        /// </summary>
        internal static string ConfirmDelete {
            get {
                return ResourceManager.GetString("ConfirmDelete", resourceCulture);
            }
        }

        /// <summary>
        /// Message of the delete confirmation box. A Yes answer removes the query.
        /// </summary>
        internal static string ConfirmDeleteQuery {
            get {
                return ResourceManager.GetString("ConfirmDeleteQuery", resourceCulture);
            }
        }

        internal static string ContactList {
            get {
                return ResourceManager.GetString("ContactList", resourceCulture);
            }
        }

        internal static string DataPeriod {
            get {
                return ResourceManager.GetString("DataPeriod", resourceCulture);
            }
        }

        internal static string DataPeriodTooltip {
            get {
                return ResourceManager.GetString("DataPeriodTooltip", resourceCulture);
            }
        }

        internal static string DayOfMonth {
            get {
                return ResourceManager.GetString("DayOfMonth", resourceCulture);
            }
        }

        internal static string DayOfWeek {
            get {
                return ResourceManager.GetString("DayOfWeek", resourceCulture);
            }
        }

        /// <summary>
        /// Used both as the Delete column header and as the button text in each row.
        /// </summary>
        internal static string Delete {
            get {
                return ResourceManager.GetString("Delete", resourceCulture);
            }
        }

        /// <summary>
        /// Used both as the Edit column header and as the button text in each row.
        /// </summary>
        internal static string Edit {
            get {
                return ResourceManager.GetString("Edit", resourceCulture);
            }
        }

        /// <summary>
        /// Header of the grid column that shows each query's Enabled flag.
        /// </summary>
        internal static string Enabled {
            get {
                return ResourceManager.GetString("Enabled", resourceCulture);
            }
        }

        internal static string OutputPath {
            get {
                return ResourceManager.GetString("OutputPath", resourceCulture);
            }
        }

        /// <summary>
        /// Header of the grid column holding each query's id.
        /// </summary>
        internal static string QueryId {
            get {
                return ResourceManager.GetString("QueryId", resourceCulture);
            }
        }

        internal static string QueryIdTooltip {
            get {
                return ResourceManager.GetString("QueryIdTooltip", resourceCulture);
            }
        }

        /// <summary>
        /// Caption of the group box around the query grid.
        /// </summary>
        internal static string QuerySettings {
            get {
                return ResourceManager.GetString("QuerySettings", resourceCulture);
            }
        }

        internal static string QueryValue {
            get {
                return ResourceManager.GetString("QueryValue", resourceCulture);
            }
        }

        internal static string QueryValueTooltip {
            get {
                return ResourceManager.GetString("QueryValueTooltip", resourceCulture);
            }
        }

        /// <summary>
        /// Large title label at the top of the panel.
        /// </summary>
        internal static string ReporterSettings {
            get {
                return ResourceManager.GetString("ReporterSettings", resourceCulture);
            }
        }

        internal static string Save {
            get {
                return ResourceManager.GetString("Save", resourceCulture);
            }
        }

        /// <summary>
        /// Header of the grid column with the schedule description.
        /// </summary>
        internal static string Schedule {
            get {
                return ResourceManager.GetString("Schedule", resourceCulture);
            }
        }

        /// <summary>
        /// Format string that receives the formatted time as argument 0 for daily schedules.
        /// </summary>
        internal static string ScheduleDailyAt {
            get {
                return ResourceManager.GetString("ScheduleDailyAt", resourceCulture);
            }
        }

        /// <summary>
        /// Used for monthly schedules without a day of month; the time is argument 0.
        /// </summary>
        internal static string ScheduleMonthlyAt {
            get {
                return ResourceManager.GetString("ScheduleMonthlyAt", resourceCulture);
            }
        }

        /// <summary>
        /// Used for monthly schedules with a day of month; the day is argument 0 and the time is
        /// argument 1.
        /// </summary>
        internal static string ScheduleMonthlyAtDay {
            get {
                return ResourceManager.GetString("ScheduleMonthlyAtDay", resourceCulture);
            }
        }

        internal static string ScheduleTime {
            get {
                return ResourceManager.GetString("ScheduleTime", resourceCulture);
            }
        }

        internal static string ScheduleType {
            get {
                return ResourceManager.GetString("ScheduleType", resourceCulture);
            }
        }

        internal static string ScheduleTypeTooltip {
            get {
                return ResourceManager.GetString("ScheduleTypeTooltip", resourceCulture);
            }
        }

        /// <summary>
        /// Used for weekly schedules without a day; the time is argument 0.
        /// </summary>
        internal static string ScheduleWeeklyAt {
            get {
                return ResourceManager.GetString("ScheduleWeeklyAt", resourceCulture);
            }
        }

        /// <summary>
        /// Used for weekly schedules with a day of week; the day is argument 0 and the time is
        /// argument 1.
        /// </summary>
        internal static string ScheduleWeeklyAtWithDay {
            get {
                return ResourceManager.GetString("ScheduleWeeklyAtWithDay", resourceCulture);
            }
        }

        internal static string SendMail {
            get {
                return ResourceManager.GetString("SendMail", resourceCulture);
            }
        }

        internal static string SendToTooltip {
            get {
                return ResourceManager.GetString("SendToTooltip", resourceCulture);
            }
        }

        internal static string Validate {
            get {
                return ResourceManager.GetString("Validate", resourceCulture);
            }
        }

        internal static string ValidateTooltip {
            get {
                return ResourceManager.GetString("ValidateTooltip", resourceCulture);
            }
        }
    }
}
