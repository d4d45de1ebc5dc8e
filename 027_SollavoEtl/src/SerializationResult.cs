/*
 * Two data carriers for serialization. SerializationResult holds what a target's serialization
 * gives back, and SerializationFormat pairs a format name with the writer that produces it, along
 * with its own options. Both classes set their properties only in the constructor, through private
 * setters.
 */
using System;
using System.Collections.Generic;
using Sollavo.Etl.IO;

namespace Sollavo.Etl
{
    /// <summary>
    /// What a target's serialization gives back: the e-file bytes, the session's report and
    /// errors.
    /// </summary>
    public class SerializationResult : ISerializationResult
    {
        /// <summary>
        /// Each argument is stored as given, with no checks. The byte arrays are kept by reference,
        /// so later changes made by the caller show through Data and DecoratedEfileData.
        /// </summary>
        public SerializationResult(string targetName, Options options, byte[] data, IEtlReport report,
            IEnumerable<IEtlError> errors, bool success, Exception exception, byte[] decoratedEfileData)
        {
            TargetName = targetName;
            Options = options;
            Data = data;
            Report = report;
            Errors = errors;
            Success = success;
            Exception = exception;
            DecoratedEfileData = decoratedEfileData;
        }

        public string TargetName { get; private set; }

        public Options Options { get; private set; }

        public IEtlReport Report { get; private set; }

        public IEnumerable<IEtlError> Errors { get; private set; }

        public bool Success { get; private set; }

        public Exception Exception { get; private set; }

        public byte[] Data { get; private set; }

        public byte[] DecoratedEfileData { get; private set; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A named output format of a target and the writer that produces it.
    /// </summary>
    public class SerializationFormat : ISerializationFormat
    {
        public SerializationFormat(string name, ITargetContentWriter writer)
        {
            Name = name;
            Writer = writer;
            // Each format starts with its own empty Options. The property can't be replaced, but
            // callers fill it through Add.
            Options = new Options();
        }

        public string Name { get; private set; }

        public ITargetContentWriter Writer { get; private set; }

        public Options Options { get; private set; }
    }
}
