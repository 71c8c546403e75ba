using System;
using System.IO;
using System.IO.Pipes;
using System.Security.Principal;
using System.Threading;

namespace AutomationManager.Common.IPC
{
    /// <summary>
    /// Pipe to use as a client in inter-process communication.
    /// </summary>
    public sealed class InterProcessPipeClient : InterProcessPipe
    {
        private const string LocalServer = ".";

        #region Constructors

        /// <summary>
        /// Creates a client pipe with the specified name that can connect to a compatible server.
        /// Blocks until it connects.
        /// </summary>
        /// <param name="pipeName">The name of the pipe.</param>
        /// <param name="timeout"> Time to attempt connection for.</param>
        internal InterProcessPipeClient(string pipeName, TimeSpan timeout) : base(ConnectToPipe(pipeName, timeout))
        {
        }

        #endregion

        #region Private methods

        /// <summary>
        /// This runs before the base constructor, so the arguments are checked here as well as in
        /// Connect.
        /// </summary>
        private static PipeStream ConnectToPipe(string pipeName, TimeSpan timeout)
        {
            if (pipeName == null)
            {
                throw new ArgumentNullException("pipeName");
            }

            if (timeout <= TimeSpan.Zero && timeout != Timeout.InfiniteTimeSpan)
            {
                throw new ArgumentOutOfRangeException("timeout");
            }

            // With TokenImpersonationLevel.None, the server can identify this client but cannot
            // impersonate it.
            var pipe = new NamedPipeClientStream(
                LocalServer,
                pipeName,
                PipeAccessRights.ReadWrite,
                PipeOptions.Asynchronous,
                TokenImpersonationLevel.None,
                HandleInheritability.None
            );
            // NOTE: A Server-side process can impersonate a client only when the client has setup its NamedPipeClientStream client pipe 
            // for impersonation (which we haven't).To facilitate impersonation(which in our case, is not required, since the client only 
            // needs to be verified, not anonymous), the client connects to the named server pipe by specifying a TokenImpersonationLevel 
            // in the call to the NamedPipeClientStream constructor or in the NamedPipeClientStream.Connect(Int32, TokenImpersonationLevel) method.
            // This enables server access to the client's security token.

            pipe.Connect((int)timeout.TotalMilliseconds);
            // ReadMode can be set only after the connection exists, and the reader's
            // IsMessageComplete check depends on message mode.
            pipe.ReadMode = PipeTransmissionMode.Message;
            return pipe;
        }

        #endregion
    }
}
