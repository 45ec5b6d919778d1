/*
 * Signals a failed synchronization step; when Fatal is false, UpdateLocalData logs it and
 * continues with the next step.
 */
namespace TorsaLin.Sync
{
    using System;

    [Serializable]
    class SyncException : Exception
    {
        public bool Fatal { get; }

        public SyncException(string message, bool fatal) : base(message)
        {
            Fatal = fatal;
        }
    }
}
