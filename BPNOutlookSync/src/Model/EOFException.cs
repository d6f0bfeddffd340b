using System;

namespace BPNOutlookSync.Model
{
    /// <summary>
    /// Thrown by BPNAnschriftenRepository.TryReadNextKontakt once past the last record.
    /// </summary>
    public class EOFException : Exception
    {
    }
}
