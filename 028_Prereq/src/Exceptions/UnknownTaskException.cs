/*
 * Three exception types with no message or data of their own, each created only through a
 * parameterless constructor.
 */
using System;

namespace Prereq.Exceptions
{
    class InvalidInputException : Exception
    {
        public InvalidInputException()
        { }
    }
    class ValueDoesntExistException : Exception
    {
        public ValueDoesntExistException()
        { }
    }
    class KeyDoesntExistException : Exception
    {
        public KeyDoesntExistException()
        { }
    }
}
