/*
 * Attribute for classes only that stores a task name and description given at construction and
 * exposes both through read-only properties.
 */
using System;

namespace Prereq
{
    /// <summary>
    /// AllowMultiple keeps its default of false, so a class carries at most one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PrereqTaskAttribute : Attribute
    {
        private string _Name;
        private string _Desc;

        public PrereqTaskAttribute(String TaskName, String Description)
        {
            _Name = TaskName;
            _Desc = Description;
        }

        public String TaskName
        {
            get { return _Name; }
        }

        public String TaskDescription
        {
            get { return _Desc; }
        }
    }
}
