/*
 * Task type with fixed name, description, assembly and type metadata set in its constructor, whose
 * ExecuteTask does no work and reports success, so running it never fails.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;


namespace Prereq
{
    [Serializable()]
    [PrereqTaskAttribute("UnknownTask", "This Task is used to hold metadata for an unknown task type")]
    public class UnknownTask : PrereqTask
    {
        public UnknownTask()
            : base()
        {
            Name = "Unknown Task";
            Description = "This SDI Task is used to hold metadata for an unknown task type";
            HostAssembly = "Prereq";
            TypeName = "UnknownTask";
        }

        public override bool ExecuteTask()
        {
            return true; // Assume success
        }
    }
}
