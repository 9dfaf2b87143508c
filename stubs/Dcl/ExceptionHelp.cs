// Stand-in for the controller communication library's (Dcl) exception handling and console:
// GeneralException, ExceptionHelp and DclConsole.
using System;

namespace DRAVEVIO.Robotics.Dcl
{
    /// <summary>
    /// The exception that the pendant's code throws on.
    /// </summary>
    public class GeneralException : Exception
    {
        /// <summary>
        /// Creates the exception with its message and the exception that caused it.
        /// </summary>
        public GeneralException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Throws, wraps and reports exceptions in the pendant's handlers.
    /// </summary>
    public static class ExceptionHelp
    {
        /// <summary>
        /// How unexpected results of the controller become exceptions.
        /// </summary>
        public enum ConversionRuleFromHRes2Exception
        {
            unexpectedToGeneral,
            unexpectedToInternal
        }

        /// <summary>
        /// The bits of the exception kinds that are displayed.
        /// </summary>
        public static int DisplayLevel { get; set; }

        /// <summary>
        /// The rule in force for unexpected results.
        /// </summary>
        public static ConversionRuleFromHRes2Exception ConversionRule { get; set; }

        /// <summary>
        /// Throws the GeneralException on.
        /// </summary>
        public static void ReThrowException(object obj, string method, GeneralException exception)
        {
            throw exception;
        }

        /// <summary>
        /// Wraps the exception in a GeneralException and throws it.
        /// </summary>
        public static void GenerateException(object obj, string method, Exception exception)
        {
            throw new GeneralException(_describe(obj, method, exception.Message), exception);
        }

        /// <summary>
        /// Writes the error on the console; never throws.
        /// </summary>
        public static void HandleException(object obj, string method, Exception exception, string text = null)
        {
            DclConsole.WriteLine("Error: " + _describe(obj, method, (text == null ? string.Empty : text + ": ") + exception.Message));
        }

        private static string _describe(object obj, string method, string text)
        {
            return "[" + (obj == null ? "?" : obj.GetType().Name) + "." + method + "] " + text;
        }
    }

    /// <summary>
    /// The pendant's console.
    /// </summary>
    public static class DclConsole
    {
        /// <summary>
        /// Writes a line.
        /// </summary>
        public static void WriteLine(string text)
        {
            Console.WriteLine(text);
        }
    }
}
