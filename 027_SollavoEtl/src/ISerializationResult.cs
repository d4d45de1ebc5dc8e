/*
 * Outcome of serializing to a target: a success flag, errors, a report, options and two byte
 * payloads. Because it is IDisposable, holders should dispose it after use.
 */
using System;
using System.Collections.Generic;

namespace Sollavo.Etl
{
    public interface ISerializationResult : IDisposable
    {
        string TargetName { get; }

        Options Options { get; }

        IEtlReport Report { get; }

        IEnumerable<IEtlError> Errors { get; }

        bool Success { get; }

        byte[] Data { get; }

        byte[] DecoratedEfileData { get; }

    }
}
