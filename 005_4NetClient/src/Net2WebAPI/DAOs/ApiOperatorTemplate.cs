/*
 * Stores the department and access level ID lists as pipe-separated strings, which are the forms
 * that get serialised. It exposes them as List<int> views that are converted afresh on every
 * access.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Net2WebAPI.DAOs
{
    public class ApiOperatorTemplate
    {
        private const char SEP_CHAR = '|';

        /// <summary>
        /// Each get parses a brand-new list, so adding to the returned list changes nothing. To
        /// change DepartmentList, assign a whole list back; AccessLevels works the same way.
        /// </summary>
        [JsonIgnore]
        public List<int> Departments
        {
            get
            {
                return StrToArray(DepartmentList);   
            }
            set
            {
                DepartmentList = ListToStr(value);
            }
        }

        [JsonIgnore]
        public List<int> AccessLevels
        {
            get
            {
                return StrToArray(AccessLevelList);
            }
            set
            {
                AccessLevelList = ListToStr(value);
            }
        }

        /// <summary>
        /// Splits on '|', trims each piece and keeps only those that parse as integers, so "3| 7|x"
        /// gives [3, 7]. A null string gives an empty list.
        /// </summary>
        private List<int> StrToArray(string str)
        {
            List<int> list = new List<int>();
            if (str != null)
            {
                foreach (string s in str.Split(SEP_CHAR))
                {
                    int val;
                    if (int.TryParse(s.Trim(), out val))
                    {
                        list.Add(val);
                    }
                }
            }

            return list;
        }

        private string ListToStr(List<int> lst)
        {
            // A null list and an empty list both become an empty string, which parses back to an
            // empty list; the list [3, 7] becomes "3|7".
            if (lst == null || lst.Count <= 0)
                return "";

            return string.Join(SEP_CHAR.ToString(), lst);
        }

        [JsonProperty("id")]
        public int? ID { get; set; }

        [JsonProperty("templateName")]
        public string TemplateName{ get; set; }

        [JsonProperty("departmentList")]
        public string DepartmentList { get; set; }

        [JsonProperty("accessLevelList")]
        public string AccessLevelList { get; set; }

        [JsonProperty("showEvents")]
        public bool? ShowEvents { get; set; }

    }
}
