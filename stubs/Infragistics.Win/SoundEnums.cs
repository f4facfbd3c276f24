// Stand-in for the Infragistics.Win sound enums: the winmm PlaySound flags and the system sound events.
using System;

namespace Infragistics.Win
{
    [Flags]
    public enum SoundFlags { Synchronous = 0, Asynchronous = 0x1, Memory = 0x4, SystemDefault = 0x10000, Filename = 0x20000, Resource = 0x40004 }

    public enum SoundEvents { Asterisk, Exclamation, Exit, Hand, Question, Start }
}
